using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the level select's icons: one copy of the icon prefab per level, in order, under the
/// list parent.
/// </summary>
public class LevelListMaker : MonoBehaviour
{
    public GameObject iconPrefab;
    public Transform listParent;

    public List<GameObject> MakeList(int count)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject icon = Instantiate(iconPrefab, listParent);
            icon.SetActive(true);
            list.Add(icon);
        }
        return list;
    }
}
