using UnityEngine;

/// <summary>
/// Trigger at the middle of a ParkArea. It counts the bus's "ParkCube" colliders inside and
/// keeps the bus that entered as target.
/// </summary>
public class ParkAreaCenter : MonoBehaviour
{
    public string parkColliderName = "ParkCube";
    public int hitCount;
    public Transform target;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == parkColliderName)
        {
            hitCount++;
            // The bus root carries BusRoadInfo.
            target = other.transform.root;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == parkColliderName)
        {
            hitCount--;
        }
    }
}
