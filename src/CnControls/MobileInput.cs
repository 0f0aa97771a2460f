/*
 * Two touch controls that feed CnControls virtual axes. MobileButtonDirHandle turns a pair of UI
 * buttons into an axis that ramps toward +1, -1 or 0 each frame and writes it to a registered
 * VirtualAxis. SensitiveJoystick lets the base joystick set its axes on each drag, then reshapes
 * their size through an editable curve.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;

public class MobileButtonDirHandle : MonoBehaviour
{

    public string axisName = "Horizontal";
    bool isDown;
    VirtualAxis m_Axis;

    public float axisValue = 1.0F;
    public float responseSpeed = 3.0F;
    public float returnToCentreSpeed = 3.0F;
    public Button addButton;
    public Button subButton;
    public float nowValue ;

    bool isAdd;
    bool isSub;
    float lastDir;

    void Awake()
    {
        // Awake dereferences both button fields, so addButton and subButton must be assigned
        // before the component wakes.
        EventTriggerListener.Get(addButton.gameObject).onDown += OnAddDown;
        EventTriggerListener.Get(addButton.gameObject).onUp += OnAddUp;
        EventTriggerListener.Get(subButton.gameObject).onDown += OnSubDown;
        EventTriggerListener.Get(subButton.gameObject).onUp += OnSubUp;

    }

    void OnAddDown(GameObject go)
    {
        isAdd = true;
        // lastDir remembers the button pressed most recently, which decides the target while both
        // buttons are held.
        lastDir = 1;
    }

    void OnAddUp(GameObject go)
    {
        isAdd = false;
    }

    void OnSubDown(GameObject go)
    {

        isSub = true;
        lastDir = -1;
    }
    void OnSubUp(GameObject go)
    {
        isSub = false;
    }

    void OnEnable()
    {
        // The same VirtualAxis object is reused across disable and enable, so axisName is read
        // only on the first enable.
        m_Axis = m_Axis ?? new VirtualAxis(axisName);
        CnInputManager.RegisterVirtualAxis(m_Axis);
    }
    void OnDisable()
    {
        CnInputManager.UnregisterVirtualAxis(m_Axis);
    }

    void Update()
    {
        // With both held, the later press wins: hold add, then press sub, and the value heads
        // toward -1.
        if (isAdd&&isSub)
        {
            nowValue = Mathf.MoveTowards(nowValue, lastDir, responseSpeed * Time.deltaTime);
            
        }
        else if (isAdd)
        {
            // At responseSpeed 3, a value of 0 reaches 1 in about a third of a second.
            nowValue = Mathf.MoveTowards(nowValue, 1, responseSpeed * Time.deltaTime);

        }
        else if (isSub)
        {
            nowValue = Mathf.MoveTowards(nowValue, -1, responseSpeed * Time.deltaTime);

        }
        else
        {
            // Releasing both buttons eases back to 0 at returnToCentreSpeed. At 3 per second, a
            // value of 1 reaches 0 in about a third of a second.
            nowValue = Mathf.MoveTowards(nowValue, 0, returnToCentreSpeed * Time.deltaTime);
        }

        // The axis is written every frame, including while the value is resting at 0.
        m_Axis.Value = nowValue;
    }
}
namespace CnControls
{
	public class SensitiveJoystick : SimpleJoystick
	{
		public AnimationCurve SensitivityCurve = AnimationCurve.Linear (0, 0, 1, 1);

		public override void OnDrag (UnityEngine.EventSystems.PointerEventData eventData)
		{
			base.OnDrag (eventData);

			float horizontalValue = HorizintalAxis.Value;
			float verticalValue = VerticalAxis.Value;

			float signHorizontal = Mathf.Sign (horizontalValue);
			float signVertical = Mathf.Sign (verticalValue);

			// The curve is evaluated on the magnitude and the sign is restored, so it only needs
			// the 0..1 range. With the default linear curve, -0.5 gives sign -1, Evaluate(0.5) =
			// 0.5, and the result is -0.5.
			HorizintalAxis.Value = (signHorizontal * SensitivityCurve.Evaluate (signHorizontal * horizontalValue));
			VerticalAxis.Value = (signVertical*SensitivityCurve.Evaluate (signVertical*verticalValue));
		}
	}
}
