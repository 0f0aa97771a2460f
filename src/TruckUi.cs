using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bus HUD's radio: next and previous track; the track name, or "Radio off" once the radio
/// is closed after the last track. It also shows the touch-control layout the player chose.
/// </summary>
public class TruckUi : MonoBehaviour
{
    public Text musicNameText;

    /// <summary>
    /// The touch-control layouts in CtrlChoose.CtrlType order; FreashCtrl shows the one saved
    /// under "CtrlType" and hides the others.
    /// </summary>
    public GameObject[] ctrlLayouts = new GameObject[0];

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashCtrl");
    }

    public void FreashCtrl()
    {
        for (int i = 0; i < ctrlLayouts.Length; i++)
        {
            ctrlLayouts[i].SetActive(i == PlayerPrefs.GetInt("CtrlType", 0));
        }
    }

    public void NextMusic()
    {
        ShowMusic(CarParkGameRule.single.PlayNextMuisc(1));
    }

    public void PreviousMusic()
    {
        ShowMusic(CarParkGameRule.single.PlayNextMuisc(-1));
    }

    void ShowMusic(string musicName)
    {
        musicNameText.text = string.IsNullOrEmpty(musicName) ? "Radio off" : musicName;
    }
}
