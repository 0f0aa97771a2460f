// Stand-in for CnControls' DpadInputHelper: passes pointer presses on a d-pad button to its DpadAxis; disabled, it passes none.
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class DpadInputHelper : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public void OnPointerDown(PointerEventData eventData)
        {
            if (enabled) GetComponent<DpadAxis>().Press(eventData.pointerId);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            GetComponent<DpadAxis>().TryRelease(eventData.pointerId);
        }
    }
}
