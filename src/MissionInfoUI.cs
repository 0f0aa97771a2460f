using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Banner that shows an in-level mission's text for showTime seconds.
/// </summary>
public class MissionInfoUI : MonoBehaviour
{
    public Text infoText;
    public Color successColor = Color.green;
    public Color failColor = Color.red;
    public float showTime = 2;

    public void ShowInfo(string info, bool isSuccess)
    {
        infoText.text = info;
        infoText.color = isSuccess ? successColor : failColor;
        gameObject.SetActive(true);
        DOTween.Kill(this);
        DOVirtual.DelayedCall(showTime, () => gameObject.SetActive(false)).SetId(this);
    }
}
