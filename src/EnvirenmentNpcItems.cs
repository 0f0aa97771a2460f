/*
 * Registers a group of objects with the scene's EnvirenmentNpcManager at start, so the manager can
 * switch the whole group on or off by the horizontal distance to its pivot.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnvirenmentNpcItems : MonoBehaviour {
    public Transform pivot;
    public List<GameObject> items = new List<GameObject>();

    public bool isAddToMangaer = true;

    void Reset()
    {
        pivot = this.transform;
        items.Add(this.gameObject);
    }
	// Use this for initialization
	void Start () {
        if (isAddToMangaer)
            AddToItemsManager();
	}

    void AddToItemsManager()
    {
        // Registration is skipped, with no retry, when no manager has run Awake yet.
        if (EnvirenmentNpcManager.GetInstance() != null)
            EnvirenmentNpcManager.GetInstance().AddItem(this);
    }
}
