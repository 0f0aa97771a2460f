/*
 * When the component starts, it keeps keepCount randomly chosen objects from targetList and
 * destroys the rest. Reset fills the list with the direct children.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;

public class RandomDestroy : MonoBehaviour {
    public List<GameObject> targetList = new List<GameObject>();
    public int keepCount = 0;

    public void Reset() {
        AddChildToList();
    }
    
    [ContextMenu("AddChildToList")]
    void AddChildToList() {
        // This appends without clearing, so running it twice lists each child twice.
        for (int i = 0; i < transform.childCount; i++) {
            targetList.Add(transform.GetChild(i).gameObject);
        }
    }

	public void Start () {
		RandomDestroyObject();
	}

    [ContextMenu("RandomDestroyObject")]
    void RandomDestroyObject() {
        ExtensityMethod.ClearNullItem(ref targetList);
        
        for (int j = 0; j < keepCount && targetList.Count > 0; j++) {
            // Removing an entry from the list is what spares that object. The int Random.Range
            // excludes its upper bound, so with 3 items it draws 0–299, and % 3 maps that to an
            // index 0–2. If keepCount is at least the list size, the list empties and nothing is
            // destroyed.
            targetList.RemoveAt(Random.Range(0,targetList.Count * 100)%targetList.Count);
        }

        for (int i = 0; i < targetList.Count; i++) {
            if (targetList[i] != null) {              
                targetList[i].DestroyObject();
            }            
        }
    }
}
