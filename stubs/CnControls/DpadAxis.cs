// Stand-in for CnControls' DpadAxis: one d-pad button that holds its axis at AxisMultiplier while a finger presses it.
using UnityEngine;

namespace CnControls
{
    public class DpadAxis : MonoBehaviour
    {
        public string AxisName = "Horizontal";
        public float AxisMultiplier = 1f;
        public int LastFingerId = -1;

        VirtualAxis axis;

        void OnEnable()
        {
            axis = axis ?? new VirtualAxis(AxisName);
            CnInputManager.RegisterVirtualAxis(axis);
        }

        void OnDisable()
        {
            CnInputManager.UnregisterVirtualAxis(axis);
        }

        public void Press(int fingerId)
        {
            LastFingerId = fingerId;
            axis.Value = AxisMultiplier;
        }

        public void TryRelease(int fingerId)
        {
            if (fingerId != LastFingerId) return;
            LastFingerId = -1;
            axis.Value = 0;
        }
    }
}
