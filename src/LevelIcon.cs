using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level button of the level select: the level's number, stars, lock and reward slots.
/// Choosing an unlocked level plays it in level mode.
/// </summary>
public class LevelIcon : MonoBehaviour
{
    public Text levelNumText;
    public GameObject lockFlag;
    /// <summary>
    /// Star i is shown when the level has more than i stars.
    /// </summary>
    public List<GameObject> stars = new List<GameObject>();
    public List<LevelRewardInfo> rewardInfos = new List<LevelRewardInfo>();

    GDELevelDataData levelData;
    int levelNum;
    bool isUnlock;

    public void FreshData(GDELevelDataData level)
    {
        levelData = level;
        // The key ends with the level number, after the prefix GetLevelKey gives, e.g. "level12".
        levelNum = int.Parse(level.Key.Substring(Main.Sington().GetLevelKey(0).Length - 1));
        levelNumText.text = levelNum.ToString();
        for (int i = 0; i < stars.Count; i++)
        {
            stars[i].SetActive(i < level.nowStars);
        }
        FreshLevelState(level.isunlock);
        SetRewardState(level.hadRewarded);
    }

    public void FreshLevelState(bool unlocked)
    {
        isUnlock = unlocked;
        lockFlag.SetActive(!unlocked);
    }

    /// <summary>
    /// Fills one slot per reward item; the slots left over hide.
    /// </summary>
    public void SetRewardState(bool hasGot)
    {
        List<GDEUnLockItemData> rewards = GetRewardList(levelData);
        for (int i = 0; i < rewardInfos.Count; i++)
        {
            rewardInfos[i].rewardRoot.SetActive(i < rewards.Count);
            if (i < rewards.Count)
            {
                rewardInfos[i].SetValue(rewards[i].firstPurchaseIcon, rewards[i].info, hasGot);
            }
        }
    }

    public static List<GDEUnLockItemData> GetRewardList(GDELevelDataData level)
    {
        return level.levelRewardItems;
    }

    /// <summary>
    /// The icon's button: a locked level does nothing.
    /// </summary>
    public void OnClick()
    {
        if (!isUnlock)
        {
            return;
        }
        Main.Sington().GetUserData().nowlevel = levelNum;
        ModeInfo.GetSington().nowModeType = ModeTypes.Level;
        Loading.LoadScene("ingame", "Loading");
    }
}
