using UnityEngine;

/// <summary>
/// Spots around a stop, its children: where waiting passengers stand and where leaving ones go.
/// </summary>
public class PeoplePositions : MonoBehaviour
{
    public Transform RandomGetInPosition()
    {
        return transform.GetChild(Random.Range(0, transform.childCount));
    }
}
