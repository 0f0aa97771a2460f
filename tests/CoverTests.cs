/*
 * Checks the game data held by Main and its decrypting, the money and shop rules, and the cover
 * scene's buttons. Data changes go through the GDE user and level objects taken from Main, and
 * Restart throws Main away so the next Main.Sington() reads the saved data again. Scene checks
 * call the cover's handlers directly, then wait in game seconds before looking at the loaded level
 * name, at panels found by name, at PlayerPrefs, or at the requests that SDKManager and
 * MasterAudio record.
 */
using System.Security.Cryptography;
using System.Text;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using Xunit;

/// <summary>Game data, crypto, money, the cover, help and control choice.</summary>
public class CoverTests : GameTest
{
    /// <summary>
    /// It is read through Main each time, so after a Restart it follows the current Main.
    /// </summary>
    static GDEUserDataData User { get { return Main.Sington().GetUserData(); } }

    /// <summary>A new Main, as after a restart of the game: the data is loaded again.</summary>
    static void Restart()
    {
        // In Unity, Destroy only takes effect at the end of a frame, so the Step runs it before
        // the next Main.Sington().
        Object.Destroy(Main.Sington().gameObject);
        EngineHost.Step();
    }

    static void EarnStars(int levels)
    {
        // Each level gets three stars: 9 levels give 27, and 10 levels give the 30 that free mode
        // needs.
        for (int i = 1; i <= levels; i++) Main.Sington().GetNowLevelData(i).nowStars = 3;
    }

    [Fact]
    public void GameDataIsReadByKeyAndSchemaAndChangesSurviveARestart()
    {
        Main main = Main.Sington();
        // A level's key is "level" followed by its number.
        Assert.Equal("level3", main.GetLevelKey(3));
        Assert.Equal(main.GetKeysBySchema("Car").Count, main.GetAllCars().Count);
        Assert.Equal(main.GetAllCars()[0].Key, main.GetAnyData<GDECarData>("Car")[0].Key);
        Assert.True(main.GetNowLevelData(1).isunlock);
        // A level number with no data, such as 65, gives null rather than throwing.
        Assert.Null(main.GetNowLevelData(65));
        int money = User.money;

        // Both changes are made on the loaded objects and must still be there once the data is
        // read again.
        User.money = money + 5;
        main.GetNowLevelData(2).nowStars = 2;
        Restart();
        Assert.Equal(money + 5, User.money);
        Assert.Equal(2, Main.Sington().GetNowLevelData(2).nowStars);

        // ResetAll puts the money back to the starting value read above.
        User.ResetAll();
        Restart();
        Assert.Equal(money, User.money);
        Run(0.1f);
    }

    [Fact]
    public void CryptoDecryptsWithThePassAndGivesEmptyTextWithAWrongOne()
    {
        // The cipher is built here the way the decrypter is expected to undo it: a key from
        // Rfc2898DeriveBytes over the pass and salt, KEY_LENGTH / 8 bytes long, together with the
        // given IV.
        byte[] salt = Encoding.UTF8.GetBytes("salt of the data");
        byte[] iv = new byte[16];
        byte[] cipher;
        using (Aes aes = Aes.Create())
        {
            aes.Key = new Rfc2898DeriveBytes("pass", salt).GetBytes(GDECrypto.KEY_LENGTH / 8);
            aes.IV = iv;
            // 300 bytes is 18 full 16-byte blocks plus 12 bytes, so the default PKCS7 padding adds
            // 4 bytes, for 304 in all.
            cipher = aes.CreateEncryptor().TransformFinalBlock(Encoding.UTF8.GetBytes(new string('x', 300)), 0, 300);
        }
        GDECrypto crypto = new GDECrypto { Pass = "pass", Salt = salt, IV = iv };
        Assert.Equal(new string('x', 300), crypto.Decrypt(cipher));
        crypto.Pass = "wrong";
        // A wrong pass derives a different key, and the test expects an empty string back, not an
        // exception.
        Assert.Equal(string.Empty, crypto.Decrypt(cipher));
    }

    [Fact]
    public void MoneyIsEarnedPaidAndChecked()
    {
        int money = User.money;
        // Having enough money means having at least the amount: money + 100 passes and one more
        // fails.
        Main.EarnMoney(100);
        Assert.True(Main.CheckEnoughtMoney(money + 100));
        Assert.False(Main.CheckEnoughtMoney(money + 101));
        GDEUnLockItemData car = GDEDataExtensions.TryGetCustom<GDEUnLockItemData>("carUnlock2");
        // Paying takes the item's coin price and plays the Buy sound.
        Main.PayMoeny(car);
        Assert.Equal(money + 100 - car.coin, User.money);
        Assert.Contains("Buy", MasterAudio.SoundsPlayed);
    }

    [Fact]
    public void SellingLowersStockFollowsTheFirstPurchaseChainAndKeepsUnlimitedStock()
    {
        GDEUnLockItemData car = GDEDataExtensions.TryGetCustom<GDEUnLockItemData>("carUnlock2");
        // Selling the car leaves its stock at 0 and also empties the item named by its
        // firstPurchaseUnlock.
        Main.SellUnlockItems(car);
        Assert.Equal(0, car.goodCount);
        Assert.False(Main.CheckUnlockItemsAvailable(car));
        Assert.Equal(0, GDEDataExtensions.TryGetCustom<GDEUnLockItemData>(car.firstPurchaseUnlock).goodCount);
        // A second sale at 0 keeps the stock at 0 rather than making it negative.
        Main.SellUnlockItems(car);
        Assert.Equal(0, car.goodCount);

        GDEUnLockItemData pack = GDEDataExtensions.TryGetCustom<GDEUnLockItemData>("cashPackUnlock1");
        // A stock of -1 stands for unlimited: selling keeps it at -1, and the item stays
        // available.
        Main.SellUnlockItems(pack);
        Assert.Equal(-1, pack.goodCount);
        Assert.True(Main.CheckUnlockItemsAvailable(pack));
    }

    [Fact]
    public void CoverShowsStarsKeepsSoundChoicesAndOpensSettings()
    {
        Load("Cover");
        Cover cover = Find<Cover>();
        // With no stars earned, the cover shows 0 of the 30.
        Assert.Equal("0", cover.nowStar.text);
        Assert.Equal("/30", cover.destStar.text);
        Assert.Equal("$3.99", cover.freeModeFriceText.text);
        cover.sound.isOn = false;
        cover.music.isOn = false;

        // Reloading the cover reads back the saved toggles, and with music off the playlist volume
        // is 0.
        Load("Cover");
        cover = Find<Cover>();
        Assert.False(cover.sound.isOn);
        Assert.False(cover.music.isOn);
        Assert.Equal(0, MasterAudio.PlaylistMasterVolume);

        // OnSetting toggles the panel: the first call opens it after its 0.5 s show, and the
        // second closes it so SettingBody is no longer found.
        cover.OnSetting();
        Run(0.5f);
        Assert.NotNull(GameObject.Find("SettingBody"));
        Assert.Equal(1, GameObject.Find("Setting").GetComponent<CanvasGroup>().alpha);
        cover.OnSetting();
        Run(0.5f);
        Assert.Null(GameObject.Find("SettingBody"));
    }

    [Fact]
    public void ClosedSettingsOpenAgainAtOnce()
    {
        Load("Cover");
        Cover cover = Find<Cover>();
        cover.OnSetting();
        Run(0.5f);
        // Closing through OnCloseSetting must leave the panel in a state that the next OnSetting
        // opens again.
        cover.OnCloseSetting();
        Run(0.5f);
        Assert.Null(GameObject.Find("SettingBody"));
        cover.OnSetting();
        Run(0.5f);
        Assert.NotNull(GameObject.Find("SettingBody"));
    }

    [Fact]
    public void ProModePlaysLevelOneTheFirstTimeAndOpensTheGarageLater()
    {
        Load("Cover");
        // A stored level of 4 shows that the first Pro mode run starts level 1 whatever level is
        // stored.
        Main.Sington().GetUserData().nowlevel = 4;
        Find<Cover>().OnProMode();
        // One Step reaches the Loading scene, and two more reach the ingame scene.
        EngineHost.Step();
        Assert.Equal("Loading", Application.loadedLevelName);
        EngineHost.Step();
        EngineHost.Step();
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(1, Main.Sington().GetUserData().nowlevel);

        Load("Cover");
        // The second time, Pro mode goes to the Garage instead.
        Find<Cover>().OnProMode();
        Run(0.2f);
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void FreeModeIsLockedUntilTheStarsAndBuyingItStaysUnpaid()
    {
        Load("Cover");
        Cover cover = Find<Cover>();
        Assert.True(cover.LockFreemodeImage.activeSelf);
        cover.OnFreeMode();
        Run(0.5f);
        Assert.NotNull(GameObject.Find("FreeModePanelBody"));
        // The purchase is only requested through SDKManager; with no answer, free mode stays
        // locked.
        cover.OnRealMoneyBuy();
        Run(0.5f);
        Assert.Contains(cover.freeModeKey, SDKManager.Instance().billRequests);
        Assert.False(ModeInfo.GetSington().UnlockFreeMode());
        Assert.True(cover.LockFreemodeImage.activeSelf);
    }

    [Fact]
    public void FreeModeUnlocksAtExactlyTheNeededStarsAndOpensTheGarage()
    {
        // 27 stars keep free mode locked.
        EarnStars(9);
        Load("Cover");
        Assert.True(Find<Cover>().LockFreemodeImage.activeSelf);

        // This sets levels 1 to 10, including the first 9 again, for 30 stars.
        EarnStars(10);
        Load("Cover");
        Cover cover = Find<Cover>();
        Assert.Equal("30", cover.nowStar.text);
        Assert.False(cover.LockFreemodeImage.activeSelf);
        cover.OnFreeMode();
        Run(0.2f);
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void HelpGoesBackToTheCoverAndPlaysAfterTheDelay()
    {
        Load("Cover");
        // Help opens after a delay of between 1.9 and 2.1 s, and the cover stays loaded until
        // then.
        Find<Cover>().OnHelp();
        Run(1.9f);
        Assert.Equal("Cover", Application.loadedLevelName);
        Run(0.2f);
        Assert.Equal("Help", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("HelpBody"));

        // Back and Play also wait up to 2.1 s before their scenes load.
        Find<HelpCtrl>().OnBack();
        Run(2.1f);
        Assert.Equal("Cover", Application.loadedLevelName);

        Load("Help");
        Find<HelpCtrl>().OnPlay();
        Run(2.1f);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
    }

    [Fact]
    public void ControlChoiceIsShownSavedAndCycles()
    {
        // Type 2 is stored before the cover loads and must show as the third tick in the settings.
        PlayerPrefs.SetInt("CtrlType", 2);
        Load("Cover");
        Find<Cover>().OnSetting();
        Run(0.5f);
        CtrlChoose ctrl = Find<CtrlChoose>();
        Assert.True(ctrl.yess[2].activeSelf);
        Assert.False(ctrl.yess[0].activeSelf);

        // The next type after 2 wraps round to Buttons, 0, which is saved at once.
        ctrl.ChooseNExtControl();
        Assert.Equal(CtrlChoose.CtrlType.Buttons, ctrl.nowType);
        Assert.True(ctrl.yess[0].activeSelf);
        Assert.False(ctrl.yess[2].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("CtrlType"));
        // Choose2 stores type 1.
        ctrl.Choose2();
        Assert.Equal(1, PlayerPrefs.GetInt("CtrlType"));
        Run(0.1f);
    }
}
