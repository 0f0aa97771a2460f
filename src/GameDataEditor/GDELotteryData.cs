/*
 * Holds one lottery entry's values, filled from a data dictionary and then overridden by any
 * values saved for this entry. Every field is saved through GDEDataManager under a key made of the
 * entry key, an underscore and the field's name, so each property setter writes back just that one
 * value. Loading runs in a fixed order: LoadFromDict reads the dictionary defaults first, then
 * LoadFromSavedData lets saved values win. The Reset methods clear saved values back to their
 * defaults and reread them, and the nested unlock item is reset along with the entry.
 */
namespace GameDataEditor
{
[System.Serializable]
public class GDELotteryData
    : IGDEData
    , IGDEPropertyBackupUnlockItemKey
    , IGDEPropertyIcon
    , IGDEPropertyInfo
    , IGDEPropertyLotteryListOrder
    , IGDEPropertyProbability
    , IGDEPropertyRepeatbility
    , IGDEPropertyShowName
    , IGDEPropertyUnLockItem
{
    /// <summary>
    /// Leaves the key empty until LoadFromDict or LoadFromSavedData sets it; a setter called before
    /// then saves under a name such as "_probability".
    /// </summary>
    public GDELotteryData()
    {
        _key = string.Empty;
    }

    /// <summary>
    /// The key prefixes every saved value, so key "L1" stores probability under "L1_probability".
    /// </summary>
    public GDELotteryData(string key)
    {
        _key = key;
    }

	[UnityEngine.SerializeField]
    private int _lotteryListOrder;

    [UnityEngine.SerializeField]
    private int _repeatbility;

    [UnityEngine.SerializeField]
    private float _probability;

    [UnityEngine.SerializeField]
    private string _showName;

    [UnityEngine.SerializeField]
    private string _icon;

    [UnityEngine.SerializeField]
    private string _backupUnlockItemKey;

    [UnityEngine.SerializeField]
    private string _info;

    [UnityEngine.SerializeField]
    private GDEUnLockItemData _unLockItem;

    #region Member Properties

    /// <summary>
    /// Each name is used twice: as the lookup name in the entry's data dictionary and as the suffix
    /// of its saved key.
    /// </summary>
    static private string lotteryListOrderKey = "lotteryListOrder";
    static private string repeatbilityKey = "repeatbility";
    static private string probabilityKey = "probability";
    static private string showNameKey = "showName";
    static private string iconKey = "icon";
    static private string backupUnlockItemKeyKey = "backupUnlockItemKey";
    static private string infoKey = "info";
    static private string unLockItemKey = "unLockItem";

    /// <summary> 抽奖列表排位 </summary>
    public int lotteryListOrder
    {
        get
        {
            return _lotteryListOrder;
        }

        set
        {
            // Only a real change is saved, so assigning the value already held writes nothing to
            // the store.
            if (_lotteryListOrder != value)
            {
                _lotteryListOrder = value;

                GDEDataManager.SetInt(_key + "_" + lotteryListOrderKey, _lotteryListOrder);
            }
        }
    }

    /// <summary> 重复性 </summary>
    public int repeatbility
    {
        get
        {
            return _repeatbility;
        }

        set
        {
            if (_repeatbility != value)
            {
                _repeatbility = value;

                GDEDataManager.SetInt(_key + "_" + repeatbilityKey, _repeatbility);
            }
        }
    }

    /// <summary> 概率 </summary>
    public float probability
    {
        get
        {
            return _probability;
        }

        set
        {
            if (_probability != value)
            {
                _probability = value;

                GDEDataManager.SetFloat(_key + "_" + probabilityKey, _probability);
            }
        }
    }

    /// <summary> 展示名称 </summary>
    public string showName
    {
        get
        {
            return _showName;
        }

        set
        {
            if (_showName != value)
            {
                _showName = value;

                GDEDataManager.SetString(_key + "_" + showNameKey, _showName);
            }
        }
    }

    /// <summary> 图标 </summary>
    public string icon
    {
        get
        {
            return _icon;
        }

        set
        {
            if (_icon != value)
            {
                _icon = value;

                GDEDataManager.SetString(_key + "_" + iconKey, _icon);
            }
        }
    }

    public string backupUnlockItemKey
    {
        get
        {
            return _backupUnlockItemKey;
        }

        set
        {
            if (_backupUnlockItemKey != value)
            {
                _backupUnlockItemKey = value;

                GDEDataManager.SetString(_key + "_" + backupUnlockItemKeyKey, _backupUnlockItemKey);
            }
        }
    }

    /// <summary> 信息描述 </summary>
    public string info
    {
        get
        {
            return _info;
        }

        set
        {
            if (_info != value)
            {
                _info = value;

                GDEDataManager.SetString(_key + "_" + infoKey, _info);
            }
        }
    }

    /// <summary> 解锁道具 </summary>
    public GDEUnLockItemData unLockItem
    {
        get
        {
            return _unLockItem;
        }

        set
        {
            if (_unLockItem != value)
            {
                _unLockItem = value;

                // Saves the whole nested item through SetCustom under this entry's key; with key
                // "L1" that is "L1_unLockItem".
                GDEDataManager.SetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
            }
        }
    }

    #endregion
    #region Methods

    public override void LoadFromDict(string dataKey, System.Collections.Generic.Dictionary<string, object> dict)
    {
        _key = dataKey;

        // With no dictionary there are no defaults to read, so only saved values are applied over
        // the fields as they stand.
        if (dict == null)
        {
            LoadFromSavedData(dataKey);
            return;
        }

        // Each TryGet fills its out field straight from the dictionary entry with the matching
        // name.
        dict.TryGetInt(lotteryListOrderKey, out _lotteryListOrder);
        dict.TryGetInt(repeatbilityKey, out _repeatbility);
        dict.TryGetFloat(probabilityKey, out _probability);
        dict.TryGetString(showNameKey, out _showName);
        dict.TryGetString(iconKey, out _icon);
        dict.TryGetString(backupUnlockItemKeyKey, out _backupUnlockItemKey);
        dict.TryGetString(infoKey, out _info);
        string refData_unLockItem;
        // The dictionary holds the unlock item only as a text reference, which is looked up in
        // GDEDataManager.DataDictionary to get the object itself.
        dict.TryGetString(unLockItemKey, out refData_unLockItem);
        GDEDataManager.DataDictionary.TryGetCustom(refData_unLockItem, out _unLockItem);

        // Runs last so that saved values override the dictionary defaults: a dictionary
        // probability of 0.5 with 0.2 saved under "L1_probability" leaves 0.2, and with nothing
        // saved it leaves 0.5.
        LoadFromSavedData(dataKey);
    }

    public override void LoadFromSavedData(string dataKey)
    {
        _key = dataKey;

        // Each getter receives the current field as its fallback, so a value with nothing saved
        // keeps whatever the field held before the call.
        _lotteryListOrder = GDEDataManager.GetInt(_key + "_" + lotteryListOrderKey, _lotteryListOrder);
        _repeatbility = GDEDataManager.GetInt(_key + "_" + repeatbilityKey, _repeatbility);
        _probability = GDEDataManager.GetFloat(_key + "_" + probabilityKey, _probability);
        _showName = GDEDataManager.GetString(_key + "_" + showNameKey, _showName);
        _icon = GDEDataManager.GetString(_key + "_" + iconKey, _icon);
        _backupUnlockItemKey = GDEDataManager.GetString(_key + "_" + backupUnlockItemKeyKey, _backupUnlockItemKey);
        _info = GDEDataManager.GetString(_key + "_" + infoKey, _info);
        _unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
    }

    public void Reset_lotteryListOrder()
    {
        // Clears the saved value first, then rereads the default from this entry's dictionary, so
        // the field ends equal to what was restored.
        GDEDataManager.ResetToDefault(_key, lotteryListOrderKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(lotteryListOrderKey, out _lotteryListOrder);
    }

    public void Reset_repeatbility()
    {
        GDEDataManager.ResetToDefault(_key, repeatbilityKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(repeatbilityKey, out _repeatbility);
    }

    public void Reset_probability()
    {
        GDEDataManager.ResetToDefault(_key, probabilityKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetFloat(probabilityKey, out _probability);
    }

    public void Reset_showName()
    {
        GDEDataManager.ResetToDefault(_key, showNameKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(showNameKey, out _showName);
    }

    public void Reset_icon()
    {
        GDEDataManager.ResetToDefault(_key, iconKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(iconKey, out _icon);
    }

    public void Reset_backupUnlockItemKey()
    {
        GDEDataManager.ResetToDefault(_key, backupUnlockItemKeyKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(backupUnlockItemKeyKey, out _backupUnlockItemKey);
    }

    public void Reset_info()
    {
        GDEDataManager.ResetToDefault(_key, infoKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(infoKey, out _info);
    }

    public void Reset_unLockItem()
    {
        GDEDataManager.ResetToDefault(_key, unLockItemKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        string refUnLockItem;
        dict.TryGetString(unLockItemKey, out refUnLockItem);
        GDEDataManager.DataDictionary.TryGetCustom(refUnLockItem, out _unLockItem);

        // Assigning through the property rather than the field makes the setter save the item if
        // it differs from the one just resolved.
        unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
        // Cascades the reset into the nested item's own saved values.
        unLockItem.ResetAll();
    }

    /// <summary>
    /// Restores all eight saved values of the entry to their defaults in one pass, then reloads the
    /// object.
    /// </summary>
    public void ResetAll()
    {
        GDEDataManager.ResetToDefault(_key, showNameKey);
        GDEDataManager.ResetToDefault(_key, iconKey);
        GDEDataManager.ResetToDefault(_key, lotteryListOrderKey);
        GDEDataManager.ResetToDefault(_key, unLockItemKey);
        GDEDataManager.ResetToDefault(_key, backupUnlockItemKeyKey);
        GDEDataManager.ResetToDefault(_key, infoKey);
        GDEDataManager.ResetToDefault(_key, probabilityKey);
        GDEDataManager.ResetToDefault(_key, repeatbilityKey);

        // Runs after the link is cleared, so both the link and the contents of the linked item go
        // back to their defaults.
        Reset_unLockItem();

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        // Reloads every field from the dictionary and then from any saved values left, so the
        // object matches the store after the reset.
        LoadFromDict(_key, dict);
    }

    #endregion
}
}
