using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A hint line over the screen, shown for a few seconds.
/// </summary>
public class FreeModHit : MonoBehaviour
{
    static FreeModHit instance;
    public Text hitText;

    void Awake()
    {
        instance = this;
        hitText.gameObject.SetActive(false);
    }

    public static void ShowHit(string text, float seconds)
    {
        instance.hitText.text = text;
        instance.hitText.gameObject.SetActive(true);
        instance.CancelInvoke("HideHit");
        instance.Invoke("HideHit", seconds);
    }

    void HideHit()
    {
        hitText.gameObject.SetActive(false);
    }
}
