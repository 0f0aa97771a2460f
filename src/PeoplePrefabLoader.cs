using UnityEngine;

/// <summary>
/// Holds the passenger prefabs and picks one at random for the caller to instantiate.
/// </summary>
public class PeoplePrefabLoader : MonoBehaviour
{
    public DancePeople[] peoplePrefabs;

    public DancePeople RandomDancePeoplePrefab()
    {
        return peoplePrefabs[Random.Range(0, peoplePrefabs.Length)];
    }
}
