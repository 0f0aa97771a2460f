/*
 * Holds the shared game state: a lazily created, scene-persistent singleton gives access to the
 * Game Data Editor dictionary, the cached user record and level keys. Static helpers change the
 * user's money and the stock counts of unlockable items. Awake loads the data file, so it runs
 * when Sington first adds the component.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class Main : MonoBehaviour
{
    /// <summary>
    /// 当前关卡
    /// </summary>
    public int nowLevel=1;
    /// <summary>
    /// 货币
    /// </summary>
    public int nowCoins;
    
    private static Main mainSington;
    [SerializeField] GDEUserDataData _userData;

    /// <param name="name">这个和schema的名字相同，schema名为什么，就返回这个关卡的数据</param>
    public List<T> GetAnyData<T>(string name) where T : IGDEData, new()
    {
        List<T> anyData = new List<T>();
        List<string> keyList = Sington().GetKeysBySchema(name);
        for (int i = 0; i < keyList.Count; i++)
        {
            T data;
            GDEDataManager.DataDictionary.TryGetCustom(keyList[i], out data);
            anyData.Add(data);
        }
        return anyData;
    }

    public Dictionary<string, object> GetGameDate() {
        return GDEDataManager.DataDictionary;
    }

    public List<string> GetKeysBySchema(string schemaName)
    {
        List<string> keysList;
        GDEDataManager.GetAllDataKeysBySchema(schemaName,out keysList);
        return keysList;

    }

    public GDELevelDataData GetNowLevelData(int levelIndex)
    {
        return GetLevelKey(levelIndex).TryGetCustom<GDELevelDataData>();
    }
    public string GetLevelKey(int levelIndex)
    {
        string key = string.Empty;
        // The prefix comes from the current scene: level 3 becomes "level3" in scene1 and
        // "scene2level3" in any other scene.
        if (GetUserData().nowScene == "scene1")
        {
            key = "level";
        }
        else
        {
            key = "scene2level";
        }
        key += levelIndex.ToString();

        return key;
    }

    public GDEUserDataData GetUserData()
    {
        // Looks up the "UserData" record only when the cached copy is null or empty; later calls
        // reuse the same object, so money changes go to the cached record.
        if (_userData.IsNullOrEmpty())
        {
            GDEDataExtensions.TryGetCustom<GDEUserDataData>("UserData", out _userData);
        }
        return _userData;
    }

    public List<GDECarData> GetAllCars()
    {
        return GDEDataExtensions.GetDataList<GDECarData>();
    }

    private void Awake()
    {
        GDEDataManager.Init("gde_data", false);
        
    }
    // Update is called once per frame
    void Update()
    {

    }

    public static Main Sington()
    {
        if (mainSington == null)
        {
            // Builds the host object on first use and keeps it across scene loads. AddComponent
            // runs Awake, which loads the data.
            var gameObject = new GameObject();
            gameObject.name = "Main";
            DontDestroyOnLoad(gameObject);
            mainSington = gameObject.AddComponent<Main>();
            return mainSington;
        }
        return mainSington;
    }

    #region Money
    public static bool CheckUnlockItemsAvailable(GDEUnLockItemData item)
    {
        // Only a count of 0 means unavailable; a goodCount of -1 also passes.
        if (item.goodCount == 0)
        {
            return false;
        }
        return true;
    }

    public static bool CheckEnoughtMoney(GDEUnLockItemData item)
    {
        return CheckEnoughtMoney(item.coin);
    }

    public static bool CheckEnoughtMoney(int count)
    {
        return Sington().GetUserData().money >= count;
    }

    public static void EarnMoney(int count, bool playSoundEffect = true)
    {
        AdjustMoney(count, playSoundEffect);
    }

    public static void PayMoeny(GDEUnLockItemData item, bool playSoundEffect = true)
    {
        // Takes the coins first, then lowers the item's stock.
        PayMoeny(item.coin, playSoundEffect);
        SellUnlockItems(item);
    }

    public static void PayMoeny(int count, bool playSoundEffect = true)
    {
        AdjustMoney(-count, playSoundEffect);
    }

    public static void AdjustMoney(int countOffset, bool playSoundEffect)
    {
        // There is no lower limit here; paying uses a negative offset, so callers check
        // CheckEnoughtMoney first.
        Sington().GetUserData().money += countOffset;
        if (playSoundEffect)
        {
            MasterAudio.PlaySound("Buy");
        }
    }

    public static void SellUnlockItems<T>(T item) where T : IGDEPropertyUnLockItem
    {
        SellUnlockItems(item.unLockItem);
    }

    public static void SellUnlockItems(GDEUnLockItemData item)
    {
        if (item == null)
        {
            Debug.LogError("GDEUnLockItemData Item is null");
            return;
        }
        // A goodCount of -1 is left untouched on every sale.
        if (item.goodCount == -1)
        {
            return;
        }
        if (item.goodCount > 0)
        {
            item.goodCount--;
            // A positive count goes down by one, and the item named by firstPurchaseUnlock is then
            // sold the same way by a recursive call.
            if (!string.IsNullOrEmpty(item.firstPurchaseUnlock))
            {
                GDEUnLockItemData unlockData;
                item.firstPurchaseUnlock.TryGetCustom<GDEUnLockItemData>(out unlockData);
                SellUnlockItems(unlockData);
            }
        }
        else
        {
            Debug.Log(item.Key + " --> Good have been sell out. Shouldn't be sell again");
        }
    }
    #endregion
}
