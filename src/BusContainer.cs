using UnityEngine;

/// <summary>
/// Holder of the shared passenger prefabs, loaded from Resources "BusContainer" on first use and
/// kept across scenes.
/// </summary>
public class BusContainer : MonoBehaviour
{
    public PeoplePrefabLoader peoplePrefabLoader;
    static BusContainer single;

    public static BusContainer GetSington()
    {
        if (single == null)
        {
            single = ((GameObject)Instantiate(Resources.Load("BusContainer"))).GetComponent<BusContainer>();
            DontDestroyOnLoad(single.gameObject);
        }
        return single;
    }
}
