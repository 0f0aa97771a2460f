/*
 * An on-screen steering wheel. Dragging turns it by the angle the pointer sweeps around its
 * centre, clamped to plus or minus m_MaxSteerAngle. Once released, it turns back to 0 at
 * m_BackSpeed. Every frame the angle is scaled to -1..1, negated and written to a registered
 * VirtualAxis.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using CnControls;

public class SteeringWheel :  MonoBehaviour, IPointerUpHandler, IEventSystemHandler, IDragHandler, IPointerDownHandler
{
    [Range(0.0f, 360.0f)]
    [SerializeField] private float m_MaxSteerAngle = 180f;    // The maximum angle the wheel can be steered.
	[SerializeField] private float m_BackSpeed = 720f;  // The angle in degrees per second that the wheel automatically rotates back

    Vector2 savePosition;
	Vector2 newDir;
	Vector2 oldDir;

    public float zAngle;
    public float dir;
    bool isDraging;

    public string axisName = "Vertical";
    VirtualAxis valueAxis;
    void Start()
    {
        savePosition = transform.position;
    }
    void OnEnable()
    {
        valueAxis = valueAxis ?? new VirtualAxis(axisName);
        CnInputManager.RegisterVirtualAxis(valueAxis);
    }
    void Update()
    {
        if (!isDraging)
        {
            zAngle = Mathf.MoveTowards(zAngle, 0, m_BackSpeed * Time.deltaTime);
        }
        transform.eulerAngles = new Vector3(0, 0, zAngle);
        // With zAngle 90 and a maximum of 180, dir is 0.5 and the axis reads -0.5.
        dir = zAngle / m_MaxSteerAngle;
        valueAxis.Value = -dir;
    }

    public void OnDrag(PointerEventData data)
    {
        savePosition = transform.position;
        newDir = (data.position - savePosition).normalized;
        // Old (1,0) to new (0,1) is a counterclockwise sweep. GetAngleDir returns -90, so zAngle
        // grows by 90.
        zAngle -= (GetAngleDir(newDir, oldDir));
		if (zAngle > m_MaxSteerAngle) {
			zAngle = m_MaxSteerAngle;
		}
		if (zAngle < -m_MaxSteerAngle) {
			zAngle = -m_MaxSteerAngle;
		}

        oldDir = newDir;
    }

    public void OnPointerUp(PointerEventData data)
    {
        isDraging = false;
    }

    public void OnPointerDown(PointerEventData data)
    {
        // Setting oldDir on the press makes the first drag measure its sweep from the touch point.
        oldDir = (data.position - savePosition).normalized;
        isDraging = true;
    }

    float GetAngleDir(Vector2 p0, Vector2 p1)
    {
        // The sign of the 2D cross product tells the turning direction between the two vectors;
        // Vector2.Angle alone is unsigned.
        if (p0.x * p1.y - p0.y * p1.x >= 0)
            return Vector2.Angle(p0, p1);
        return -Vector2.Angle(p0, p1);


    }

    void OnDisable()
    {
        // valueAxis is kept, so re-enabling registers the same object again.
        CnInputManager.UnregisterVirtualAxis(valueAxis);
    }
}
