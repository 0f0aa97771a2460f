using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar: sets its Image's fill from a value of 0..1.
/// </summary>
public class FillImage : MonoBehaviour
{
    public Image image;

    public void ChangeValue(float v01)
    {
        image.fillAmount = Mathf.Clamp01(v01);
    }
}
