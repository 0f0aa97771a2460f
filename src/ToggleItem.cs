using milaTor.Widget;
using UnityEngine;

/// <summary>
/// Shows or hides a UI group through the UITween on the same object: animated, or set at once to
/// the shown or hidden value.
/// </summary>
public class ToggleItem : MonoBehaviour
{
    public static void Toggle(ToggleItem[] items, bool show, bool withoutTween)
    {
        for (int i = 0; i < items.Length; i++)
        {
            UITween.ToggleToState(show, true, withoutTween, items[i].GetComponent<UITween>());
        }
    }

    public void SetToHideValue()
    {
        GetComponent<UITween>().SetHide();
    }

    public void SetToShowValue()
    {
        GetComponent<UITween>().SetTarget();
    }
}
