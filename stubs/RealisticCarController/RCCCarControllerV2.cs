// Stand-in for Realistic Car Controller's RCCCarControllerV2: holds the control state and reads the touch-control axes; the host moves the bus.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public float speed;
    // The steering and throttle the car takes from the touch controls' axes while it can be controlled.
    public float steerInput;
    public float gasInput;

    void Update()
    {
        if (!canControl) return;
        steerInput = CnControls.CnInputManager.GetAxis("Horizontal");
        gasInput = CnControls.CnInputManager.GetAxis("Vertical");
    }
}
