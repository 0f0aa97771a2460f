using UnityEngine;

/// <summary>
/// Arrow over the bus that turns toward lookTarget and hides when there is none. Green points
/// at the main target, red at another.
/// </summary>
public class MissionArrow : MonoBehaviour
{
    public Transform lookTarget;
    public GameObject arrow;
    public Renderer arrowRenderer;
    public Color nowColor;

    public void ChangeColor(Color c)
    {
        nowColor = c;
        if (arrowRenderer != null)
        {
            arrowRenderer.material.color = c;
        }
    }

    void LateUpdate()
    {
        arrow.SetActive(lookTarget != null);
        if (lookTarget != null)
        {
            // Only the yaw follows the target, so the arrow stays level.
            Vector3 direction = lookTarget.position - transform.position;
            direction.y = 0;
            if (direction.sqrMagnitude > 0)
            {
                transform.rotation = Quaternion.LookRotation(direction);
            }
        }
    }
}
