// Stand-in for Realistic Car Controller's RCCCarControllerV2: holds the control state and reads the touch-control steering axis; the host moves the bus.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public float speed;
    // The steering the car takes from the touch controls' axis while it can be controlled.
    public float steerInput;

    void Update()
    {
        if (!canControl) return;
        steerInput = CnControls.CnInputManager.GetAxis("Horizontal");
    }
}
