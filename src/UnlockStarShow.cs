/*
 * Shows progress toward unlocking the free-run mode. On Start it hides itself if the mode is
 * already unlocked, shows its UITween when enough stars are collected, and otherwise shows the
 * star icon and a text naming the needed count. CalculateStar then fills the progress image and
 * count texts in all three cases.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using milaTor.Widget;

public class UnlockStarShow : MonoBehaviour
{
    public Image scheduleImage;
    public Text nowNum;
    public Text needNum;
    public Text starInfo;
    public Vector2 minMaskPos;
    public Vector2 maskPos;
    public Image starShow;
    public Text ShowHintInfo;
    public string starInfoFormat = "{0}/{1}";

    // Use this for initialization
    void Start()
    {
        if (GameConfiguration.GetModeUnlockState())
        {
            gameObject.SetActive(false);
        }
        else if (GameConfiguration.GetNowUnLockStar() >= GameConfiguration.NeedUnlockStar)
        {
            GetComponentInChildren<UITween>().Show();
            ShowHintInfo.text = string.Empty;
            starShow.gameObject.SetActive(false);
        }
        else
        {
            ShowHintInfo.text = FreeModeNeedStarTipString();
            starShow.gameObject.SetActive(true);

        }
        CalculateStar();
    }
    /// <summary>
    /// Builds the locked-mode message from the current NeedUnlockStar value.
    /// </summary>
    static string FreeModeNeedStarTipString()
    {
        return "Free Run Mode won't be unlocked until you get " + GameConfiguration.NeedUnlockStar + " stars";
    }
    static string FreeModeHasUnlockTipString()
    {
        return "New mode has been unlocked.";
    }
    /// <summary>
    /// Gives a pop-up saying the mode is unlocked or how many stars it still needs, by the same
    /// comparison Start uses.
    /// </summary>
    public void ShowHint()
    {
        if (GameConfiguration.GetNowUnLockStar() >= GameConfiguration.NeedUnlockStar)
        {
            FreeModHit.ShowHit(FreeModeHasUnlockTipString(), 2);
        }
        else
        {
            FreeModHit.ShowHit(FreeModeNeedStarTipString(), 2);
        }

    }
    void CalculateStar()
    {
        int showStar = GameConfiguration.GetNowUnLockStar();
        if (scheduleImage != null)
        {
            // Divides as floats, so 7 of 10 gives 0.7; 15 of 10 gives 1.5 and is clamped to a full
            // bar.
            float numF = (float)showStar / GameConfiguration.NeedUnlockStar;
            scheduleImage.fillAmount = Mathf.Clamp(numF, 0, 1);
        }
        if (starInfo != null)
        {
            // {0} is the current count and {1} the needed one, so the default format shows 7/10.
            starInfo.text = string.Format(starInfoFormat, showStar, GameConfiguration.NeedUnlockStar);
        }
        nowNum.text = showStar + "/";
        if (needNum != null)
        {
            needNum.text = GameConfiguration.NeedUnlockStar.ToString();
        }

    }


    // Update is called once per frame
    void Update()
    {
        
	}
}
