// Stand-in for CnControls' SimpleJoystick: dragging away from its centre sets a horizontal and a vertical axis in -1..1.
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class SimpleJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler
    {
        public float MovementRange = 50f;
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";

        protected VirtualAxis HorizintalAxis;
        protected VirtualAxis VerticalAxis;

        void OnEnable()
        {
            HorizintalAxis = HorizintalAxis ?? new VirtualAxis(HorizontalAxisName);
            VerticalAxis = VerticalAxis ?? new VirtualAxis(VerticalAxisName);
            CnInputManager.RegisterVirtualAxis(HorizintalAxis);
            CnInputManager.RegisterVirtualAxis(VerticalAxis);
        }

        void OnDisable()
        {
            CnInputManager.UnregisterVirtualAxis(HorizintalAxis);
            CnInputManager.UnregisterVirtualAxis(VerticalAxis);
        }

        // The pointer's offset from the joystick's position, clamped to MovementRange.
        public virtual void OnDrag(PointerEventData eventData)
        {
            // This stub only writes the two axes and moves no stick image, whereas CnControls'
            // SimpleJoystick also drags its stick graphic along with the finger.
            Vector2 offset = Vector2.ClampMagnitude(eventData.position - (Vector2)transform.position, MovementRange);
            HorizintalAxis.Value = offset.x / MovementRange;
            VerticalAxis.Value = offset.y / MovementRange;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            HorizintalAxis.Value = 0;
            VerticalAxis.Value = 0;
        }
    }
}
