/*
 * Drives the garage's Play into the mode select, and from there into the level select. It checks
 * lock states, which mode is chosen, coin unlocks, paging, reward hand-outs and the star count
 * that unlocks free ride. OpenModes always starts over from a freshly loaded garage, and
 * OpenLevels builds on it by choosing the first mode and pressing its Play. Icon, Tip and SetStars
 * read or seed the data that the assertions check. The constructor resets ModeSelect.isFirstShowUp
 * so that each test begins with a first show of the mode select.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The mode select and the level select, opened from the garage's Play.
/// </summary>
public class ModesTests : GameTest
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this reset runs before every test, not once
    /// for the class.
    /// </summary>
    public ModesTests()
    {
        // A new session: the first show of the mode select.
        ModeSelect.isFirstShowUp = true;
    }

    static ModeSelect OpenModes()
    {
        // Reloading the garage each time means that a second call shows the mode select for a
        // second time, which is how the remembered choice is checked.
        Load("Garage");
        Garage._instance.Play();
        // Half a second of frames lets the mode select appear before it is looked up.
        Run(0.5f);
        return Find<ModeSelect>();
    }

    static bool Selected(ModeSelectBaseButton mode)
    {
        // Both flags are checked, so a button that shows both flags or neither does not count as
        // chosen.
        return mode.selectFlags[0].activeSelf && !mode.unSelectFlags[0].activeSelf;
    }

    static GameObject Child(Component parent, string path)
    {
        // Takes a slash-separated path such as "Selected/Play". If no child is at the path,
        // transform.Find returns null and reading gameObject throws.
        return parent.transform.Find(path).gameObject;
    }

    /// <summary>Level mode chosen and played: the level select opens.</summary>
    static LevelSelect OpenLevels()
    {
        ModeSelect select = OpenModes();
        Press(select.modeList[0].gameObject);
        // The level select is looked up as a sibling before Play is pressed, because the mode
        // select panel can no longer be found afterwards (see the null check on ModesSelectPanel).
        LevelSelect levels = select.transform.parent.Find("LevelSelectPanel").GetComponent<LevelSelect>();
        Press(Child(select.modeList[0], "Selected/Play"));
        return levels;
    }

    static LevelIcon Icon(LevelSelect levels, int i)
    {
        return levels.levelList[i].GetComponent<LevelIcon>();
    }

    static string Tip()
    {
        ItemsTipW tip = Find<ItemsTipW>();
        // Returns null when no tip window is open, so callers can assert that no reward is
        // pending.
        return tip == null ? null : tip.infoText.text;
    }

    static void SetStars(int stars)
    {
        // Hands out at most three stars per level, starting at level 1. For 7: level 1 gets 3 (4
        // left), level 2 gets 3 (1 left), level 3 gets 1, and the loop stops at -2. For 29, levels
        // 1 to 9 get 3 each and level 10 gets 2. Levels past the last one reached are left as they
        // were.
        for (int i = 1; stars > 0; i++, stars -= 3) Main.Sington().GetNowLevelData(i).nowStars = Mathf.Min(stars, 3);
    }

    [Fact]
    public void ModeButtonsShowLockAndChoiceAndPlayTheChosenMode()
    {
        ModeSelect select = OpenModes();
        // Index 0 is level mode and index 1 is free ride. Every test here relies on that order.
        ModeSelectBaseButton level = select.modeList[0], free = select.modeList[1];
        Assert.IsType<ModeSelect_FreeRide>(free);
        Assert.True(free.lockStateItems[0].activeSelf);
        Assert.False(level.lockStateItems[0].activeSelf);
        Assert.Equal("Unlock Free Run Now?", free.unlockStateDescribleText.text);

        Press(level.gameObject);
        Assert.True(Selected(level));
        Assert.False(Selected(free));
        Assert.Equal("Level Mode Unlocked", level.unlockStateDescribleText.text);
        Press(Child(level, "Selected/Play"));
        Assert.True(GameObject.Find("LevelSelectPanel").activeInHierarchy);
        Assert.Null(GameObject.Find("ModesSelectPanel"));
        Assert.Equal(ModeTypes.Level, ModeInfo.GetSington().nowModeType);
        // Once level mode is played, the badge setter shows the first item of mode 0 and hides the
        // first item of mode 1.
        ModeSelectUISetter badges = Find<ModeSelectUISetter>();
        Assert.True(badges.modeItems[0].items[0].activeSelf);
        Assert.False(badges.modeItems[1].items[0].activeSelf);

        // Free ride unlocked elsewhere (the cover): the lock items follow, and Play enters it.
        ModeInfo.GetSington().FreeModeIsUnlock = true;
        // The lock items only reflect the flag after the select is opened again from the garage.
        select = OpenModes();
        free = select.modeList[1];
        Assert.False(free.lockStateItems[0].activeSelf);
        Assert.True(free.hasUnLockStateItems[0].activeSelf);
        Press(free.gameObject);
        Press(Child(free, "Selected/Play"));
        // Playing free ride skips the level select: ingame loads straight away with IsInFreeMode
        // set.
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.True(ModeInfo.GetSington().IsInFreeMode);
    }

    [Fact]
    public void TheFirstLockedModeIsChosenOnFirstShowThenTheLastChosenOne()
    {
        ModeSelect select = OpenModes();
        // On the first show, the locked free ride is chosen, not level mode, even though level
        // mode is the unlocked one.
        Assert.True(Selected(select.modeList[1]));
        Press(select.modeList[0].gameObject);
        // Pressing a mode stores its index, and the second show chooses that index instead of the
        // locked mode.
        Assert.Equal(0, select.LastChooseModeIndex);

        select = OpenModes();
        Assert.True(Selected(select.modeList[0]));
        Assert.False(Selected(select.modeList[1]));
    }

    [Fact]
    public void UnlockingAModeThroughItsUnlockItemRefreshesIt()
    {
        // 6000 coins against a price of 5000 leaves 1000 after the purchase, as checked below.
        Money = 6000;
        ModeSelect select = OpenModes();
        ModeSelectBaseButton free = select.modeList[1];
        // The Unlock child opens the purchase panel (ModelPanelBody), whose coin text carries the
        // price.
        Press(Child(free, "Selected/Unlock"));
        Assert.True(GameObject.Find("ModelPanelBody").activeInHierarchy);
        Assert.Equal("5000", free.unLockType.coinText.text);

        Press(free.unLockType.coinButton);
        Assert.Equal(1000, Money);
        Assert.True(free.isUnlock);
        Assert.Equal("Free Run Unlocked", free.unlockStateDescribleText.text);
        Assert.True(Child(free, "Selected/Play").activeSelf);
        Assert.False(Child(free, "Selected/Unlock").activeSelf);
        Assert.False(free.unLockType.gameObject.activeSelf);
        // The purchase also brings the stored free-ride unlock item's goodCount down to 0.
        Assert.Equal(0, "freeModeUnlock".TryGetCustom<GDEUnLockItemData>().goodCount);
    }

    [Fact]
    public void LevelSelectShowsLevelsPagesUnlockAllBackAndPlays()
    {
        LevelSelect levels = OpenLevels();
        // With ten icons per page, 64 levels fill pages 0 to 6, and the last page holds four.
        Assert.Equal(64, levels.levelList.Count);
        Assert.Equal("1", Icon(levels, 0).levelNumText.text);
        Assert.False(Icon(levels, 0).lockFlag.activeSelf);
        Assert.True(Icon(levels, 1).lockFlag.activeSelf);
        // Level 2's second reward reads "300 coins", and level 3 shows no first reward.
        Assert.Equal("300 coins", Icon(levels, 1).rewardInfos[1].rewardText.text);
        Assert.False(Icon(levels, 2).rewardInfos[0].rewardRoot.activeSelf);
        Assert.Null(Tip());
        Press(Child(levels, "Next"));
        Assert.Equal(1, levels.pageSelect.nowPage);
        // A page is 1000 units wide here, so page 1 moves the content to x = -1000 and page 2 to
        // -2000.
        Assert.Equal(-1000, levels.pageSelect.content.anchoredPosition.x, 1);
        Press(Child(levels, "Previous"));
        Assert.Equal(0, levels.pageSelect.nowPage);

        // Pressing a locked level does not play it: the loaded scene is still the garage.
        Press(levels.levelList[1]);
        Assert.Equal("Garage", Application.loadedLevelName);
        Money = 3000;
        // Unlocking all levels costs exactly the 3000 coins held. It unlocks every level up to 64
        // and hides its own offer.
        Press(levels.unlockAllLevels.unlockPanel.coinButton);
        Assert.Equal(0, Money);
        Assert.False(Icon(levels, 1).lockFlag.activeSelf);
        Assert.False(Icon(levels, 63).lockFlag.activeSelf);
        Assert.True(Main.Sington().GetNowLevelData(64).isunlock);
        Assert.False(levels.unlockAllLevels.gameObject.activeSelf);
        Press(levels.levelList[1]);
        // Once unlocked, level 2 plays after half a second, and nowlevel records it as 2,
        // one-based.
        Run(0.5f);
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(2, Main.Sington().GetUserData().nowlevel);

        // Loaded as a scene of its own, the level select's Back also leads to the garage.
        Load("LevelSelect");
        Press(Child(Find<LevelSelect>(), "Back"));
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void TheLevelsLevelSelectOpensOnceAndBackReachesTheGarage()
    {
        PlayerPrefs.SetInt("ShowGarageTip1", 1);
        Load("ingame", 1);
        // The ingame rule's OnLevelSelect brings up the level select, and one second gives it time
        // to appear.
        CarParkGameRule.single.OnLevelSelect();
        Run(1);
        LevelSelect levels = Find<LevelSelect>();
        Assert.NotNull(levels);
        Press(Child(levels, "Back"));
        Run(0.5f);
        Assert.Equal("Garage", Application.loadedLevelName);
        // Going back leaves no level select behind in the garage.
        Assert.Null(Find<LevelSelect>());
    }

    [Fact]
    public void IconISitsOnPageIOverTenAndPagingStaysInRange()
    {
        // Icon i sits on page i / 10 in integer division. A nowlevel of 23 therefore opens page 2,
        // with the content at x = -2000.
        Main.Sington().GetUserData().nowlevel = 23;
        Load("LevelSelect");
        LevelSelect levels = Find<LevelSelect>();
        Vector2 slot3 = levels.anchorPosition[3].GetComponent<RectTransform>().anchoredPosition;
        // Icon 23 takes anchor slot 23 % 10 = 3, shifted by two page widths. Icon 9 takes slot 9
        // on page 0, with no shift.
        Assert.Equal(slot3 + new Vector2(2 * levels.pageSelect.pageDistance, 0), levels.levelList[23].GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(levels.anchorPosition[9].GetComponent<RectTransform>().anchoredPosition, levels.levelList[9].GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(2, levels.pageSelect.nowPage);
        Assert.Equal(-2000, levels.pageSelect.content.anchoredPosition.x, 1);

        // Next on the last page (6) and Previous on page 0 both leave the page where it is.
        levels.pageSelect.nowPage = 6;
        Press(Child(levels, "Next"));
        Assert.Equal(6, levels.pageSelect.nowPage);
        levels.pageSelect.nowPage = 0;
        Press(Child(levels, "Previous"));
        Assert.Equal(0, levels.pageSelect.nowPage);
    }

    [Fact]
    public void CompletedLevelsRewardsAreHandedOutOnceAndTheNextPendingOneFollows()
    {
        Main.Sington().GetNowLevelData(1).isLevelCompleted = true;
        GDELevelDataData level2 = Main.Sington().GetNowLevelData(2);
        level2.isLevelCompleted = true;
        // Level 2 gets an extra LevelRewardCoin1 item on top of its own rewards, and the list is
        // then passed back through Set_levelRewardItems.
        level2.levelRewardItems.Add(new GDEUnLockItemData("LevelRewardCoin1"));
        level2.Set_levelRewardItems();
        int money = Money;
        LevelSelect levels = OpenLevels();
        // Opening the level select pays the first pending reward straight away: the tip shows 100
        // coins and the money has already risen by 100.
        Assert.Equal("100 coins", Tip());
        Assert.Equal(money + 100, Money);
        // A reward that has been handed out hides its text on the level icon.
        Assert.False(Icon(levels, 0).rewardInfos[0].rewardText.gameObject.activeSelf);

        // Each close brings up the next reward half a second later: 100, 200, 300, then the added
        // 100, for a total of 700.
        Find<ItemsTipW>().OnClose();
        Run(0.5f);
        Assert.Equal("200 coins", Tip());
        Find<ItemsTipW>().OnClose();
        Run(0.5f);
        Assert.Equal("300 coins", Tip());
        Find<ItemsTipW>().OnClose();
        Run(0.5f);
        Assert.Equal("100 coins", Tip());
        Assert.Equal(money + 700, Money);
        Find<ItemsTipW>().OnClose();
        Run(0.5f);
        Assert.Null(Tip());
        // After the last close no tip is left, and level 2 is marked as rewarded.
        Assert.True(Main.Sington().GetNowLevelData(2).hadRewarded);

        // Opening again pays nothing twice: there is no tip, and the money is unchanged.
        OpenLevels();
        Assert.Null(Tip());
        Assert.Equal(money + 700, Money);
    }

    [Fact]
    public void StarProgressShowsCountBarAndHint()
    {
        // The 7 stars go to levels 1 to 3 as 3, 3 and 1. That is 7 of the 30 needed, so the bar
        // fills to about 0.233.
        SetStars(7);
        OpenModes();
        UnlockStarShow stars = Find<UnlockStarShow>();
        Assert.Equal("7/", stars.nowNum.text);
        Assert.Equal("30", stars.needNum.text);
        Assert.Equal("7/30", stars.starInfo.text);
        Assert.Equal(7f / 30, stars.scheduleImage.fillAmount, 3);
        Assert.True(stars.starShow.gameObject.activeSelf);
        Assert.Equal("Free Run Mode won't be unlocked until you get 30 stars", stars.ShowHintInfo.text);

        // Pressing the star display shows the hint through FreeModHit, and the hint hides itself
        // within 1.6 seconds.
        Press(stars.gameObject);
        Text hit = Find<FreeModHit>().hitText;
        Assert.Equal("Free Run Mode won't be unlocked until you get 30 stars", hit.text);
        Assert.True(hit.gameObject.activeSelf);
        Run(1.6f);
        Assert.False(hit.gameObject.activeSelf);

        ModeInfo.GetSington().FreeModeIsUnlock = true;
        OpenModes();
        // Once free ride is unlocked, the mode select no longer contains a star display.
        Assert.Null(Find<UnlockStarShow>());
    }

    [Fact]
    public void FreeRideStaysLockedBelowTheStarThresholdAndOpensAtIt()
    {
        // At 29 stars, one short, free ride stays locked even after the cover has been loaded.
        SetStars(29);
        Load("Cover");
        ModeSelect select = OpenModes();
        Assert.False(select.modeList[1].isUnlock);
        Assert.True(select.modeList[1].lockStateItems[0].activeSelf);
        Assert.Equal("Free Run Mode won't be unlocked until you get 30 stars", Find<UnlockStarShow>().ShowHintInfo.text);

        // Exactly the needed stars, straight from a won level to the garage.
        SetStars(30);
        OpenModes();
        UnlockStarShow stars = Find<UnlockStarShow>();
        // At exactly 30 stars the hint is empty and the count is hidden, and pressing the display
        // reports the unlock before the cover is loaded again.
        Assert.Equal(string.Empty, stars.ShowHintInfo.text);
        Assert.False(stars.starShow.gameObject.activeSelf);
        Press(stars.gameObject);
        Assert.Equal("New mode has been unlocked.", Find<FreeModHit>().hitText.text);

        Load("Cover");
        // After the cover has been loaded again, the mode select opens with free ride unlocked.
        Assert.True(OpenModes().modeList[1].isUnlock);
    }
}
