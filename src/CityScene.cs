/*
 * Loads the city scene additively at most once. The static flag, set by CityCheck or by a
 * CityScene component's Start, blocks further loads, and Start keeps the listed objects alive
 * across scene changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CityScene : MonoBehaviour
{
    public List<GameObject> citySceneObjectList = new List<GameObject>();
    private static bool hasLoad = false;
    void Start()
    {
        hasLoad = true;
        for (int index = 0; index < citySceneObjectList.Count; index++)
        {
            if(citySceneObjectList[index] != null)
                DontDestroyOnLoad(citySceneObjectList[index]);
        }
    }

    public static void CityCheck()
    {
        if (hasLoad)
        {
            return;
        }
        hasLoad = true;
        Debug.Log("Load City Scene Addition" + Time.time);
        Application.LoadLevelAdditive("CityScene");
    }
}
