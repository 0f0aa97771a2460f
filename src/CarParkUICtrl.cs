/*
 * Drives the car-park game's in-level and end-of-level UI: the pause, win, fail and result panels,
 * a running clock, and the reward screens. Every frame, Update shows gameRule.time as mm:ss and
 * moves a fill bar. At level end, SetRewardInfo or SetCareerRewardInfo fills a base and a boosted
 * RewardInfo. If a rewarded ad is ready and a comparison is requested, the player then chooses
 * through GetReward or GetCareerReward; otherwise the base total is credited at once. The credited
 * money is parsed back from the chosen block's rewardTotal text, which is then copied into the
 * "get" block. Panels are animated through UITween by string keys.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using milaTor.Widget;

public class CarParkUICtrl : MonoBehaviour
{

    public CarParkGameRule gameRule;

    public MissionInfoUI missionInfoUI;

    public Text gameTimeText;

    public Text infoText;

    public GameObject pause;

    public GameObject win;

    public GameObject fail;

    public GameObject result;

    public RewardInfo rewardBase;
    public RewardInfo rewardAdd;
    public RewardInfo rewardGet;
    public RewardInfo rewardBaseCareer;
    public RewardInfo rewardAddCareer;
    public RewardInfo rewardGetCareer;

    /// <summary>
    /// Flat bonus added once to each boosted row total and once to the boosted grand total.
    /// </summary>
    public int addExtra;

    public GameObject compareRootLevel;
    public GameObject rewardRootLevel;
    public GameObject watchAdItemLevel;
    public GameObject compareRootCareer;
    public GameObject rewardRootCareer;
    public GameObject watchAdItemCareer;

    public GameObject nextlevelButton;
    public GameObject garageButton;
    public GameObject levelSelectButton;


    public Text starBonue;

    public Text timeBonus;

    public Text goodsBonus;

    public Text totalBonus;

    public Text starInfo;

    public Text timeInfo;

    public Text goodInfo;

    public Text bestTime;

    public Text peopleCountText;


    public GameObject blackmask;

    public bool isShowFail = false;

    public GameObject[] ctrls;


    public TwoStateButton[] cameraButtons;

    public Button skipWalkingAnimationButton;

    public FillImage timeFillImg;
    /// <summary>
    /// Divisor for the time bar's fill ratio: gameRule.time / doubleTime.
    /// </summary>
    public float doubleTime;

    public int nowGameGetMoney;


    public Text OverInfo;

    public List<GameObject> gameUIControl = new List<GameObject>();

    public List<GameObject> ObjectInPromode = new List<GameObject>();
    public List<GameObject> ObjectInFreeMode = new List<GameObject>();

    /// <summary>
    /// Factor applied to the base amounts when building the boosted reward blocks.
    /// </summary>
    public int multipleNum = 1;

    private void Start()
    {
        // The mask object is destroyed after 0.5 s. The pause panel is activated and marked shown
        // without calling ShowTween, unlike OpenPause.
        Destroy(blackmask, 0.5f);
        FreashCtrl();
        pause.SetActive(true);
        UITween.SetTweenShow("Pause");
    }

    public void OpenPause()
    {
        pause.SetActive(true);
        UITween.ShowTween("Pause");
    }

    public void ClosePause()
    {
        FreashCtrl();
        UITween.HideTween("Pause");

        // The panel stays active for one second after its hide tween starts, and only then is it
        // deactivated.
        DOVirtual.DelayedCall(1, () =>
        {
            pause.SetActive(false);
        });
    }

    public void OpenFail()
    {
        // The flag makes repeated calls show the fail panel only once; nothing in this class sets
        // it back to false.
        if (!isShowFail)
        {
            fail.SetActive(true);
            UITween.ShowTween("Fail");
            isShowFail = true;
        }
    }



    public void FreashCtrl()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashCtrl");
    }

    public void OpenWin()
    {
        win.SetActive(true);
        UITween.ShowTween("win");
    }

    /// <summary>
    /// Whole minutes and leftover seconds are truncated, not rounded. For example, 125.7 gives min
    /// 2 and seconds 5, shown as "02:05".
    /// </summary>
    public string GetTimeString(float mtime)
    {
        int min = (int)(mtime / 60);
        int secound = (int)(mtime - min * 60);
        return min.ToString("00") + ":" + secound.ToString("00");
    }

    public void SetWinInfo(int starB, int timeB, string starsinfoB, string timeinfoB, int Personbonus)
    {
        // Only the time bonus is stored here; the star and person bonuses appear only in the total
        // text.
        nowGameGetMoney = timeB;
        // starsinfoB must contain a comma, because starParts[1] is read whenever the child Text
        // exists; without a comma it throws IndexOutOfRangeException.
        starBonue.text = (string.Empty + starB).ToString();

        timeBonus.text = (string.Empty + timeB).ToString();

        totalBonus.text = (string.Empty + (starB + timeB + Personbonus));
        string[] starParts = starsinfoB.Split(',');
        starInfo.text = starParts[0];
        if (starInfo.gameObject.activeSelf && starInfo.transform.GetChild(0).GetComponentInChildren<Text>())
        {
            starInfo.transform.GetChild(0).GetComponentInChildren<Text>().text = starParts[1];
        }
        timeInfo.text = timeinfoB;
        string[] timeParts  = timeinfoB.Split(',');
        timeInfo.text = timeParts[0];
        if (timeInfo.gameObject.activeSelf && timeInfo.transform.GetChild(0).GetComponentInChildren<Text>())
        {
            timeInfo.transform.GetChild(0).GetComponentInChildren<Text>().text = timeParts[1];
        }
    }

    public void OpenResult()
    {
        result.SetActive(true);
        UITween.SetTweenShow("result");
        UITween.ShowTween("result");
    }

    public void SetRewardInfo(int good1Price,int good1Num,int good2Price,int good2Num,int good3Price,int good3Num,float delayTweenTime = 0,bool showCompare = true)
    {
        rewardBase.SetValue(good1Price, good1Num, good1Num * good1Price, good2Price, good2Num,
            good2Num * good2Price, good3Price, good3Num, good3Num * good3Price,
           good1Num * good1Price + good2Num * good2Price + good3Price * good3Num);
        // Each boosted row shows price*multipleNum+addExtra and total
        // num*price*multipleNum+addExtra. The grand total is the base sum times multipleNum plus
        // addExtra once. For example, a base sum of 30 with multipleNum 2 and addExtra 5 gives 65.
        rewardAdd.SetValue(good1Price * multipleNum + addExtra, good1Num, good1Num * good1Price * multipleNum + addExtra,
            good2Price * multipleNum + addExtra, good2Num, good2Num * good2Price * multipleNum + addExtra,
            good3Price * multipleNum + addExtra, good3Num, good3Num * good3Price * multipleNum + addExtra,
            (good1Num * good1Price + good2Num * good2Price + good3Num * good3Price) * multipleNum + addExtra);
        // With an ad ready and showCompare set, money is not credited here; the credit is left to
        // GetReward.
        if (SDKManager.Instance().IsRewardAdReady() && showCompare)
        {
            compareRootLevel.SetActive(true);
            rewardRootLevel.SetActive(false);
        }
        else
        {
            CarParkGameRule.single.ShowRateOver();
            // The credit is read back from the text SetValue just wrote, so rewardBase.rewardTotal
            // must hold a plain integer string.
            Main.Sington().GetUserData().money += int.Parse(rewardBase.rewardTotal.text);
            rewardGet.CopyValue(rewardBase);
            compareRootLevel.SetActive(false);
            rewardRootLevel.SetActive(true);
            UITween.SetTweenShow("winOverButton"); UITween.ShowTween("winOverButton");
        }
        UITween.SetTweenShow("winReward");
        // The "winReward" tween starts only after delayTweenTime seconds; with the default 0, it
        // is scheduled with no delay.
        DOVirtual.DelayedCall(delayTweenTime, () => {
            UITween.SetTweenShow("winReward"); UITween.ShowTween("winReward"); });
    }

    public void SetCareerRewardInfo(int good1Price, int good1Num, int good2Price = 0, int good2Num = 0, float delayTweenTime = 0,bool showCompare = true)
    {
        rewardBaseCareer.SetValue(good1Price, good1Num, good1Price * good1Num, good2Price, good2Num,
            good2Price * good2Num, 0, 0, 0, good1Price * good1Num + good2Price * good2Num);
        // Unlike the level version, the boosted career rows keep the unmultiplied prices; only the
        // row totals and grand total are multiplied and offset by addExtra.
        rewardAddCareer.SetValue(good1Price, good1Num, good1Price * good1Num * multipleNum + addExtra, good2Price,
            good2Num, good2Price * good2Num * multipleNum + addExtra, 0, 0, 0,
            (good1Price * good1Num + good2Price * good2Num) * multipleNum + addExtra);
        if (SDKManager.Instance().IsRewardAdReady() && showCompare)
        {
            compareRootCareer.SetActive(true);
            rewardRootCareer.SetActive(false);
        }
        else
        {
            CarParkGameRule.single.ShowRateOver();
            Main.Sington().GetUserData().money += int.Parse(rewardBaseCareer.rewardTotal.text);
            rewardGetCareer.CopyValue(rewardBaseCareer);
            compareRootCareer.SetActive(false);
            rewardRootCareer.SetActive(true);
            UITween.SetTweenShow("winOverButton"); UITween.ShowTween("winOverButton");
        }
        UITween.SetTweenShow("winReward");
        DOVirtual.DelayedCall(delayTweenTime, () => {
            UITween.ShowTween("winReward"); });

    }

    /// <summary>
    /// Called once the comparison is shown. isAdd true credits the boosted total and hides the
    /// watch-ad item. false credits the base total and shows that item. The credited amount is
    /// copied into rewardGet.
    /// </summary>
    public void GetReward(bool isAdd = false)
    {
        CarParkGameRule.single.ShowRateOver();
        compareRootLevel.SetActive(false);
        rewardRootLevel.SetActive(true);
        UITween.SetTweenShow("winReward"); UITween.ShowTween("winReward");
        if (isAdd)
        {
            watchAdItemLevel.SetActive(false);
            Main.Sington().GetUserData().money += int.Parse(rewardAdd.rewardTotal.text);
            rewardGet.CopyValue(rewardAdd);
        }
        else
        {
            watchAdItemLevel.SetActive(true);
            Main.Sington().GetUserData().money += int.Parse(rewardBase.rewardTotal.text);
            rewardGet.CopyValue(rewardBase);
        }
        UITween.SetTweenShow("winOverButton"); UITween.ShowTween("winOverButton");
    }

    /// <summary>
    /// Same flow as GetReward, using the career reward blocks and the career watch-ad item.
    /// </summary>
    public void GetCareerReward(bool isAdd = false)
    {
        CarParkGameRule.single.ShowRateOver();
        compareRootCareer.SetActive(false);
        rewardRootCareer.SetActive(true);
        UITween.SetTweenShow("winReward"); UITween.ShowTween("winReward");
        if (isAdd)
        {
            watchAdItemCareer.SetActive(false);
            Main.Sington().GetUserData().money += int.Parse(rewardAddCareer.rewardTotal.text);
            rewardGetCareer.CopyValue(rewardAddCareer);
        }
        else
        {
            watchAdItemCareer.SetActive(true);
            Main.Sington().GetUserData().money += int.Parse(rewardBaseCareer.rewardTotal.text);
            rewardGetCareer.CopyValue(rewardBaseCareer);
        }
        UITween.SetTweenShow("winOverButton"); UITween.ShowTween("winOverButton");
    }

    public void SetGoodInfo(int goodNumber_,string goodInfo_)
    {
        // goodInfo_ must contain a comma, because goodParts[1] is always read; the part before it
        // goes to goodInfo and the part after to the Text under its first child.
        goodsBonus.text = string.Empty + goodNumber_.ToString();
        string[] goodParts = goodInfo_.Split(',');
        goodInfo.text = goodParts[0];
        goodInfo.transform.GetChild(0).GetComponentInChildren<Text>().text = goodParts[1];
    }

    private void Update()
    {
        FreashTime();
    }

    public void ShowInfo(string info)
    {
        infoText.text = info;
        OverInfo.text = info;
        UITween.ShowTween("ShowInfo");
    }

    public void ShowMissionInfo(string info, bool issuccess)
    {
        missionInfoUI.ShowInfo(info, issuccess);
    }

    private void FreashTime()
    {
        // Same mm:ss formatting as GetTimeString, applied to the live game time every frame.
        int min = (int)(gameRule.time / 60);
        int secound = (int)(gameRule.time - min * 60);
        gameTimeText.text = min.ToString("00") + ":" + secound.ToString("00");

        // For example, a time of 30 with doubleTime 60 gives a fill of 0.5.
        timeFillImg.ChangeValue(gameRule.time / doubleTime);
    }

    public void ShowGameUI()
    {
        for (int i = 0; i < gameUIControl.Count; i++)
        {
            gameUIControl[i].SetActive(true);
        }
    }

    public void HideGameUI()
    {
        for (int i = 0; i < gameUIControl.Count; i++)
        {
            gameUIControl[i].SetActive(false);
        }
    }

    public void UpdatePeopleCountInfo(string countInfo)
    {
        if (peopleCountText != null)
        {
            peopleCountText.text = countInfo;
        }
    }

    public void SetMode(bool freeModeFlag)
    {
        // Pro-mode objects are active exactly when free mode is off, and free-mode objects when it
        // is on.
        ToggleItems(!freeModeFlag, ObjectInPromode);
        ToggleItems(freeModeFlag,ObjectInFreeMode);
    }

    /// <summary>
    /// Null entries are skipped, and SetActive is called only for items whose active state differs
    /// from flag.
    /// </summary>
    public static void ToggleItems(bool flag, List<GameObject> items)
    {

        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null)
            {
                if( items[i].activeSelf != flag)
                {
                    items[i].gameObject.SetActive(flag);
                }
            }
        }
    }
}
/// <summary>
/// Groups the Text fields of one reward table: three goods rows of price, count and total, plus a
/// grand total. Any field left unassigned is skipped on write.
/// </summary>
[System.Serializable]
public class RewardInfo
{
    public Text good1Price;

    public Text good1Num;

    public Text good1Total;

    public Text good2Price;

    public Text good2Num;

    public Text good2Total;

    public Text good3Price;

    public Text good3Num;

    public Text good3Total;

    public Text rewardTotal;

    /// <summary>
    /// Prices and counts are written with an "x" prefix, while totals are written as bare integers,
    /// which keeps rewardTotal parseable by int.Parse.
    /// </summary>
    public void SetValue(int _good1Price = 0, int _good1Num = 0, int _good1Total = 0, int _goood2Price = 0, int _good2Num = 0, int _good2Total = 0, int _goood3Price = 0, int _good3Num = 0, int _good3Total = 0, int _rewardTotal = 0)
    {
        if (good1Price != null)
        {
            good1Price.text = "x" + _good1Price;
        }
        if (good1Num != null)
        {
            good1Num.text = "x" + _good1Num;
        }
        if (good1Total != null)
        {
            good1Total.text = string.Empty + _good1Total;
        }
        if (good2Price != null)
        {
            good2Price.text = "x" + _goood2Price;
        }
        if (good2Num != null)
        {
            good2Num.text = "x" + _good2Num;
        }
        if (good2Total != null)
        {
            good2Total.text = string.Empty + _good2Total;
        }
        if (good3Price != null)
        {
            good3Price.text = "x" + _goood3Price;
        }
        if (good3Num != null)
        {
            good3Num.text = "x" + _good3Num;
        }
        if (good3Total != null)
        {
            good3Total.text = string.Empty + _good3Total;
        }
        if (rewardTotal != null)
        {
            rewardTotal.text = string.Empty + _rewardTotal;
        }
    }

    /// <summary>
    /// Copies every row and the reward total. Every field read must be assigned on source.
    /// </summary>
    public void CopyValue(RewardInfo source)
    {
        if (good1Price != null)
        {
            good1Price.text = source.good1Price.text;
        }
        if (good1Num != null)
        {
            good1Num.text = source.good1Num.text;
        }
        if (good1Total != null)
        {
            good1Total.text = source.good1Total.text;
        }
        if (good2Price != null)
        {
            good2Price.text = source.good2Price.text;
        }
        if (good2Num != null)
        {
            good2Num.text = source.good2Num.text;
        }
        if (good2Total != null)
        {
            good2Total.text = source.good2Total.text;
        }
        if (good3Price != null)
        {
            good3Price.text = source.good3Price.text;
        }
        if (good3Num != null)
        {
            good3Num.text = source.good3Num.text;
        }
        if (good3Total != null)
        {
            good3Total.text = source.good3Total.text;
        }
        if (rewardTotal != null)
        {
            rewardTotal.text = source.rewardTotal.text;
        }
    }
}
