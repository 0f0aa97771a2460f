/*
 * Drives the level-select screen: Start builds one icon per level record, fills each from the game
 * data, lays the icons out ten per page and opens the page of the player's current level. It then
 * gives out pending level rewards one level at a time. GetLevelRewardData finds the first
 * completed, unrewarded level that has reward items, and OnReward marks it rewarded.
 * OnRewardAnimation shows one popup per item, chaining the next popup through the panel's
 * backAction. The last popup calls back into GetLevelReward, which scans again until no level is
 * left.
 */
using GameDataEditor;
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using milaTor.Widget;

/// <summary>
/// Reward slot for a level; the image, text and root are assigned in the inspector.
/// </summary>
[Serializable]
public class LevelRewardInfo
{
    public GameObject rewardRoot;
    public Image rewardImg;
    public Text rewardText;
    /// <summary>
    /// 领取奖励后的颜色
    /// </summary>
    public Color hasGotColor = Color.gray;

    public void SetValue(string spritePath, string textInfo, bool hasGot)
    {
        rewardImg.sprite = Resources.Load<Sprite>(spritePath);
        // Once claimed, the image and text are greyed and hidden; the text is still written below
        // in both cases.
        if (hasGot)
        {
            rewardImg.color = hasGotColor;
            rewardText.color = hasGotColor;
            rewardImg.gameObject.SetActive(false);
            rewardText.gameObject.SetActive(false);
        }
        else
        {
            rewardImg.color = Color.white;
            rewardText.color = Color.white;
            rewardImg.gameObject.SetActive(true);
            rewardText.gameObject.SetActive(true);
        }
        rewardText.text = string.Empty + textInfo;
    }
}


public class LevelSelect : MonoBehaviour
{
    public LevelListMaker maker;
    public SelectType1 pageSelect;
    public UnlockAllItems_Levels unlockAllLevels;

    /// <summary>
    /// Filled in Start by the maker, one entry per level key, in key order.
    /// </summary>
    public List<GameObject> levelList;
    /// <summary>
    /// Ten slot positions for one page; Start reuses them for every page.
    /// </summary>
    public List<GameObject> anchorPosition;
    /// <summary>
    /// 获得可以屏幕内的关卡
    /// </summary>
    /// <returns></returns>
    public List<GDELevelDataData> ModeLevelList()
    {
        return GDEDataExtensions.GetDataList<GDELevelDataData>();
    }

    private void Start()
    {
        var keyList = GDEDataExtensions.GetKeysList<GDELevelDataData>();
        levelList = maker.MakeList(keyList.Count);

        // keyList and levelList share indices, so icon i shows the data stored under key i.
        for (int i = 0; i < levelList.Count; i++)
        {
            GDELevelDataData levelData;
            Main.Sington().GetGameDate().TryGetCustom(keyList[i], out levelData);
            levelList[i].GetComponent<LevelIcon>().FreshData(levelData);
        }

        if (unlockAllLevels != null)
        {
            unlockAllLevels.levelSelect = this;
            unlockAllLevels.SetDatas(ModeLevelList());
        }

        // Slot i % 10 on page i / 10, with each page shifted by pageDistance; for example level
        // index 23 uses slot 3 with x offset 2 * pageDistance.
        for (int i = 0; i < levelList.Count; i++)
        {
            levelList[i].GetComponent<RectTransform>().anchoredPosition = 
                new Vector2(anchorPosition[i % 10].GetComponent<RectTransform>().anchoredPosition.x + pageSelect.pageDistance * (i / 10),
                anchorPosition[i % 10].GetComponent<RectTransform>().anchoredPosition.y);
        }
        // The notification name matches the public UnlockAllLevels method below.
        NotificationCenter.DefaultCenter.AddObserver(this, "UnlockAllLevels");
        ResetPageNum();
        // Runs after the icons exist, because reward lookup reads levelList.
        GetLevelReward();
    }
    public void UnlockAllLevels()
    {
        Debug.LogError("unlock all levels");
        for (int i = 0; i < levelList.Count; i++)
        {
            levelList[i].GetComponent<LevelIcon>().FreshLevelState(true);
        }
    }
    public void ResetPageNum()
    {
        if (levelList != null)
        {
            // Levels 1–10 map to page 0 and 11–20 to page 1; a nowlevel of 23 gives (22) / 10 =
            // page 2.
            pageSelect.nowPage = (Main.Sington().GetUserData().nowlevel - 1) / 10;
        }
    }
    public void Back()
    {
        Loading.LoadScene("Garage", "Loading");
    }
    #region 领取奖励
    /// <summary>
    /// Reloaded on every GetLevelReward pass so each scan sees the hadRewarded flags set by earlier
    /// passes.
    /// </summary>
    List<GDELevelDataData> levelData;
    /// <summary>
    /// Set by GetLevelRewardData for OnReward to update; it relies on levelData index i matching
    /// levelList index i.
    /// </summary>
    LevelIcon rewardLevelIcon;
    /// <summary>
    /// 领取该关卡奖励
    /// </summary>
    public void GetLevelReward()
    {
        levelData = GDEDataExtensions.GetDataList<GDELevelDataData>();
        var data = GetLevelRewardData();
        if (data!=null)
        {
            // Passing GetLevelReward as the final callback makes the queue repeat. After one
            // level's last popup closes, the scan runs again and picks the next pending level.
            OnReward(data,GetLevelReward);
        }
    }

    public GDELevelDataData GetLevelRewardData()
    {
        for (int i = 0; i < levelData.Count; i++)
        {
            if (levelData[i].levelRewardItems.Count>0 && levelData[i].hadRewarded == false && levelData[i].isLevelCompleted == true)
            {
                rewardLevelIcon = levelList[i].GetComponent<LevelIcon>();
                return levelData[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获得奖励
    /// </summary>
    public void OnReward(GDELevelDataData levelData, UnityEngine.Events.UnityAction backAction = null)
    {
        List<GDEUnLockItemData> rewardList = LevelIcon.GetRewardList(levelData);
        int rewardListIndex = 0;
        // Taken when there are at least two items. A single item goes to the else branch and shows
        // one popup that ends in backAction.
        if (rewardListIndex < rewardList.Count - 1)
        {
            // Marked before any popup opens, so a new scan started from backAction does not pick
            // this level again.
            levelData.hadRewarded = true;
            rewardLevelIcon.SetRewardState(true);
            UnityAction showNext = null;
            // Each close moves to the next item. The last item gets backAction instead of
            // showNext; for three items, popups 0 and 1 chain onward and popup 2 ends the
            // sequence.
            showNext = () =>
            {
                rewardListIndex++;
                OnRewardAnimation(rewardList[rewardListIndex], rewardListIndex < rewardList.Count - 1 ? showNext : backAction);
            };
            OnRewardAnimation(rewardList[rewardListIndex], showNext);
        }
        else
        {
            levelData.hadRewarded = true;
            rewardLevelIcon.SetRewardState(true);
            OnRewardAnimation(rewardList[rewardListIndex], backAction);
        }
    }


    [ContextMenu("play tip")]
    public void PlayAni()
    {
        WidgetManager.Instance.Push(WidgetName.OutletsTipPanel, true, true, false, false, true);
    }

    /// <summary>
    /// Each call pushes a new tip panel and grants the item straight away through
    /// FirstPurchaseControl. It does not wait for the player to close the panel.
    /// </summary>
    public void OnRewardAnimation(GDEUnLockItemData itemData,UnityAction backAction = null)
    {
        MasterAudio.PlaySound("Buy");
        var rewardIcon = Resources.Load<Sprite>(itemData.firstPurchaseIcon);
        var rewardInfo = itemData.info;
        ItemsTipW itemsPanel;
        itemsPanel = WidgetManager.Instance.Push(WidgetName.OutletsTipPanel, true, true, false, false, true) as ItemsTipW;
        itemsPanel.SetIcons(false, rewardIcon);
        itemsPanel.SetText(rewardInfo);
        itemsPanel.backAction = backAction;
        FirstPurchaseControl.RewardItem(this, itemData);
    }
    #endregion
    public void PageStep(int step)
    {
        // Keeps the page within 0 to maxPage - 1; stepping -1 from page 0 stays on 0.
        pageSelect.nowPage = Mathf.Clamp(pageSelect.nowPage + step, 0, pageSelect.maxPage - 1);
    }
}
