/*
 * Holds one scene's values: a flag, two integers, a light level, many text values such as texture
 * and material names, two colors and a nested unlock item. Values come first from a data
 * dictionary and are then overridden by any saved values, each kept through GDEDataManager under
 * the scene key, an underscore and the field's name. Property setters save one changed value at a
 * time, and the Reset methods clear saved values and reread the defaults. ResetAll clears every
 * saved value, cascades into the nested unlock item and reloads the whole object, so the fields
 * end up matching the store.
 */
namespace GameDataEditor
{
/// <summary>
/// Marked serializable so Unity can store an instance inside other serialized objects, including
/// the private fields tagged with SerializeField.
/// </summary>
[System.Serializable]
public class GDESceneDataData
    : IGDEData
    , IGDEPropertyBottomTexture
    , IGDEPropertyCliffTexture
    , IGDEPropertyGroundTexture
    , IGDEPropertyInfo
    , IGDEPropertyIsunlock
    , IGDEPropertyItemSkin
    , IGDEPropertyLight
    , IGDEPropertyLightColor
    , IGDEPropertyMoney
    , IGDEPropertyPaykey
    , IGDEPropertyRoadTexture
    , IGDEPropertySceneName
    , IGDEPropertySceneShowName
    , IGDEPropertySkyColor
    , IGDEPropertySkymat
    , IGDEPropertyTwoTexture
    , IGDEPropertyUnLockItem
    , IGDEPropertyUsd
    , IGDEPropertyViewImage
{
    /// <summary>
    /// Starts with an empty key; a setter called before a load would save under a name such as
    /// "_money".
    /// </summary>
    public GDESceneDataData()
    {
        _key = string.Empty;
    }

    /// <summary>
    /// The key prefixes every saved value: scene key "S1" stores money under "S1_money" and
    /// skyColor under "S1_skyColor".
    /// </summary>
    public GDESceneDataData(string key)
    {
        _key = key;
    }

	/// <summary>
	/// These backing fields hold the values in effect; they change only through the setters, the
	/// two load methods and the Reset methods.
	/// </summary>
	[UnityEngine.SerializeField]
    private bool _isunlock;

    [UnityEngine.SerializeField]
    private int _money;

    [UnityEngine.SerializeField]
    private int _itemSkin;

    [UnityEngine.SerializeField]
    private float _light;

    [UnityEngine.SerializeField]
    private string _sceneName;

    [UnityEngine.SerializeField]
    private string _usd;

    [UnityEngine.SerializeField]
    private string _paykey;

    [UnityEngine.SerializeField]
    private string _viewImage;

    [UnityEngine.SerializeField]
    private string _roadTexture;

    [UnityEngine.SerializeField]
    private string _cliffTexture;

    [UnityEngine.SerializeField]
    private string _groundTexture;

    [UnityEngine.SerializeField]
    private string _twoTexture;

    [UnityEngine.SerializeField]
    private string _bottomTexture;

    [UnityEngine.SerializeField]
    private string _skymat;

    [UnityEngine.SerializeField]
    private string _info;

    [UnityEngine.SerializeField]
    private string _sceneShowName;

    /// <summary>
    /// Colors are read and saved whole with TryGetColor, GetColor and SetColor, not as separate
    /// channels.
    /// </summary>
    [UnityEngine.SerializeField]
    private UnityEngine.Color _lightColor;

    [UnityEngine.SerializeField]
    private UnityEngine.Color _skyColor;

    /// <summary>
    /// Holds the resolved object, while the dictionary keeps only a text reference to it.
    /// </summary>
    [UnityEngine.SerializeField]
    private GDEUnLockItemData _unLockItem;

    #region Member Properties

    /// <summary>
    /// Each name is both the lookup name in the scene's dictionary and the suffix of its saved key,
    /// so renaming one stops values already saved under the old name from being found.
    /// </summary>
    static private string isunlockKey = "isunlock";
    static private string moneyKey = "money";
    static private string itemSkinKey = "itemSkin";
    static private string lightKey = "light";
    static private string sceneNameKey = "sceneName";
    static private string usdKey = "usd";
    static private string paykeyKey = "paykey";
    static private string viewImageKey = "viewImage";
    static private string roadTextureKey = "roadTexture";
    static private string cliffTextureKey = "cliffTexture";
    static private string groundTextureKey = "groundTexture";
    static private string twoTextureKey = "twoTexture";
    static private string bottomTextureKey = "bottomTexture";
    static private string skymatKey = "skymat";
    static private string infoKey = "info";
    static private string sceneShowNameKey = "sceneShowName";
    static private string lightColorKey = "lightColor";
    static private string skyColorKey = "skyColor";
    static private string unLockItemKey = "unLockItem";

    public bool isunlock
    {
        get
        {
            return _isunlock;
        }

        set
        {
            // Unchanged assignments are skipped, so setting isunlock to the value it already has
            // causes no write.
            if (_isunlock != value)
            {
                _isunlock = value;

                GDEDataManager.SetBool(_key + "_" + isunlockKey, _isunlock);
            }
        }
    }

    public int money
    {
        get
        {
            return _money;
        }

        set
        {
            if (_money != value)
            {
                _money = value;

                GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
            }
        }
    }

    public int itemSkin
    {
        get
        {
            return _itemSkin;
        }

        set
        {
            if (_itemSkin != value)
            {
                _itemSkin = value;

                GDEDataManager.SetInt(_key + "_" + itemSkinKey, _itemSkin);
            }
        }
    }

    public float light
    {
        get
        {
            return _light;
        }

        set
        {
            // The float is compared exactly: replacing 1.0 with 1.0 writes nothing, but any
            // difference at all is saved.
            if (_light != value)
            {
                _light = value;

                GDEDataManager.SetFloat(_key + "_" + lightKey, _light);
            }
        }
    }

    public string sceneName
    {
        get
        {
            return _sceneName;
        }

        set
        {
            // C# compares strings by content, so assigning an equal string built elsewhere does
            // not save again.
            if (_sceneName != value)
            {
                _sceneName = value;

                GDEDataManager.SetString(_key + "_" + sceneNameKey, _sceneName);
            }
        }
    }

    public string usd
    {
        get
        {
            return _usd;
        }

        set
        {
            if (_usd != value)
            {
                _usd = value;

                GDEDataManager.SetString(_key + "_" + usdKey, _usd);
            }
        }
    }

    public string paykey
    {
        get
        {
            return _paykey;
        }

        set
        {
            if (_paykey != value)
            {
                _paykey = value;

                GDEDataManager.SetString(_key + "_" + paykeyKey, _paykey);
            }
        }
    }

    public string viewImage
    {
        get
        {
            return _viewImage;
        }

        set
        {
            if (_viewImage != value)
            {
                _viewImage = value;

                GDEDataManager.SetString(_key + "_" + viewImageKey, _viewImage);
            }
        }
    }

    public string roadTexture
    {
        get
        {
            return _roadTexture;
        }

        set
        {
            if (_roadTexture != value)
            {
                _roadTexture = value;

                GDEDataManager.SetString(_key + "_" + roadTextureKey, _roadTexture);
            }
        }
    }

    public string cliffTexture
    {
        get
        {
            return _cliffTexture;
        }

        set
        {
            if (_cliffTexture != value)
            {
                _cliffTexture = value;

                GDEDataManager.SetString(_key + "_" + cliffTextureKey, _cliffTexture);
            }
        }
    }

    public string groundTexture
    {
        get
        {
            return _groundTexture;
        }

        set
        {
            if (_groundTexture != value)
            {
                _groundTexture = value;

                GDEDataManager.SetString(_key + "_" + groundTextureKey, _groundTexture);
            }
        }
    }

    public string twoTexture
    {
        get
        {
            return _twoTexture;
        }

        set
        {
            if (_twoTexture != value)
            {
                _twoTexture = value;

                GDEDataManager.SetString(_key + "_" + twoTextureKey, _twoTexture);
            }
        }
    }

    public string bottomTexture
    {
        get
        {
            return _bottomTexture;
        }

        set
        {
            if (_bottomTexture != value)
            {
                _bottomTexture = value;

                GDEDataManager.SetString(_key + "_" + bottomTextureKey, _bottomTexture);
            }
        }
    }

    public string skymat
    {
        get
        {
            return _skymat;
        }

        set
        {
            if (_skymat != value)
            {
                _skymat = value;

                GDEDataManager.SetString(_key + "_" + skymatKey, _skymat);
            }
        }
    }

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

    public string sceneShowName
    {
        get
        {
            return _sceneShowName;
        }

        set
        {
            if (_sceneShowName != value)
            {
                _sceneShowName = value;

                GDEDataManager.SetString(_key + "_" + sceneShowNameKey, _sceneShowName);
            }
        }
    }

    public UnityEngine.Color lightColor
    {
        get
        {
            return _lightColor;
        }

        set
        {
            // Only a changed color is saved with SetColor.
            if (_lightColor != value)
            {
                _lightColor = value;

                GDEDataManager.SetColor(_key + "_" + lightColorKey, _lightColor);
            }
        }
    }

    public UnityEngine.Color skyColor
    {
        get
        {
            return _skyColor;
        }

        set
        {
            if (_skyColor != value)
            {
                _skyColor = value;

                GDEDataManager.SetColor(_key + "_" + skyColorKey, _skyColor);
            }
        }
    }

    public GDEUnLockItemData unLockItem
    {
        get
        {
            return _unLockItem;
        }

        set
        {
            // Reassigning the same item saves nothing; a different item is saved whole through
            // SetCustom under "<key>_unLockItem".
            if (_unLockItem != value)
            {
                _unLockItem = value;

                GDEDataManager.SetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
            }
        }
    }

    #endregion
    #region Methods

    public override void LoadFromDict(string dataKey, System.Collections.Generic.Dictionary<string, object> dict)
    {
        // The key is set before anything else because LoadFromSavedData and every later setter
        // build saved keys from it.
        _key = dataKey;

        // A null dictionary skips the defaults and applies only saved values over the current
        // fields.
        if (dict == null)
        {
            LoadFromSavedData(dataKey);
            return;
        }

        // Each TryGet fills its field from the dictionary entry with the matching name.
        dict.TryGetBool(isunlockKey, out _isunlock);
        dict.TryGetInt(moneyKey, out _money);
        dict.TryGetInt(itemSkinKey, out _itemSkin);
        dict.TryGetFloat(lightKey, out _light);
        dict.TryGetString(sceneNameKey, out _sceneName);
        dict.TryGetString(usdKey, out _usd);
        dict.TryGetString(paykeyKey, out _paykey);
        dict.TryGetString(viewImageKey, out _viewImage);
        dict.TryGetString(roadTextureKey, out _roadTexture);
        dict.TryGetString(cliffTextureKey, out _cliffTexture);
        dict.TryGetString(groundTextureKey, out _groundTexture);
        dict.TryGetString(twoTextureKey, out _twoTexture);
        dict.TryGetString(bottomTextureKey, out _bottomTexture);
        dict.TryGetString(skymatKey, out _skymat);
        dict.TryGetString(infoKey, out _info);
        dict.TryGetString(sceneShowNameKey, out _sceneShowName);
        dict.TryGetColor(lightColorKey, out _lightColor);
        dict.TryGetColor(skyColorKey, out _skyColor);
        string refData_unLockItem;
        // The unlock item is kept in the dictionary as a text reference and resolved to the object
        // through GDEDataManager.DataDictionary.
        dict.TryGetString(unLockItemKey, out refData_unLockItem);
        GDEDataManager.DataDictionary.TryGetCustom(refData_unLockItem, out _unLockItem);

        // Called after the dictionary reads so saved values win: a dictionary money of 100 with
        // 250 saved under "S1_money" leaves 250, and with nothing saved it leaves 100.
        LoadFromSavedData(dataKey);
    }

    /// <summary>
    /// Reads each value saved for this scene under "&lt;key&gt;_&lt;name&gt;", leaving a field with
    /// nothing saved as it was.
    /// </summary>
    public override void LoadFromSavedData(string dataKey)
    {
        _key = dataKey;

        // Every Get call receives the current field as its fallback; when this runs from
        // LoadFromDict, that fallback is the dictionary value read just before.
        _isunlock = GDEDataManager.GetBool(_key + "_" + isunlockKey, _isunlock);
        _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
        _itemSkin = GDEDataManager.GetInt(_key + "_" + itemSkinKey, _itemSkin);
        _light = GDEDataManager.GetFloat(_key + "_" + lightKey, _light);
        _sceneName = GDEDataManager.GetString(_key + "_" + sceneNameKey, _sceneName);
        _usd = GDEDataManager.GetString(_key + "_" + usdKey, _usd);
        _paykey = GDEDataManager.GetString(_key + "_" + paykeyKey, _paykey);
        _viewImage = GDEDataManager.GetString(_key + "_" + viewImageKey, _viewImage);
        _roadTexture = GDEDataManager.GetString(_key + "_" + roadTextureKey, _roadTexture);
        _cliffTexture = GDEDataManager.GetString(_key + "_" + cliffTextureKey, _cliffTexture);
        _groundTexture = GDEDataManager.GetString(_key + "_" + groundTextureKey, _groundTexture);
        _twoTexture = GDEDataManager.GetString(_key + "_" + twoTextureKey, _twoTexture);
        _bottomTexture = GDEDataManager.GetString(_key + "_" + bottomTextureKey, _bottomTexture);
        _skymat = GDEDataManager.GetString(_key + "_" + skymatKey, _skymat);
        _info = GDEDataManager.GetString(_key + "_" + infoKey, _info);
        _sceneShowName = GDEDataManager.GetString(_key + "_" + sceneShowNameKey, _sceneShowName);
        _lightColor = GDEDataManager.GetColor(_key + "_" + lightColorKey, _lightColor);
        _skyColor = GDEDataManager.GetColor(_key + "_" + skyColorKey, _skyColor);
        // The nested item falls back the same way and keeps the object resolved from the
        // dictionary when no saved one exists.
        _unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
    }

    /// <summary>
    /// A single-field reset touches only its own saved value; other fields and the nested item stay
    /// as they are.
    /// </summary>
    public void Reset_isunlock()
    {
        // Clearing first and reading second leaves the field equal to the default that was just
        // restored.
        GDEDataManager.ResetToDefault(_key, isunlockKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        // The dictionary is fetched by the scene key each time, so the field is reread from the
        // store's current contents.
        GDEDataManager.Get(_key, out dict);
        dict.TryGetBool(isunlockKey, out _isunlock);
    }

    public void Reset_money()
    {
        GDEDataManager.ResetToDefault(_key, moneyKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(moneyKey, out _money);
    }

    public void Reset_itemSkin()
    {
        GDEDataManager.ResetToDefault(_key, itemSkinKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(itemSkinKey, out _itemSkin);
    }

    public void Reset_light()
    {
        GDEDataManager.ResetToDefault(_key, lightKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetFloat(lightKey, out _light);
    }

    public void Reset_sceneName()
    {
        GDEDataManager.ResetToDefault(_key, sceneNameKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(sceneNameKey, out _sceneName);
    }

    public void Reset_usd()
    {
        GDEDataManager.ResetToDefault(_key, usdKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(usdKey, out _usd);
    }

    public void Reset_paykey()
    {
        GDEDataManager.ResetToDefault(_key, paykeyKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(paykeyKey, out _paykey);
    }

    public void Reset_viewImage()
    {
        GDEDataManager.ResetToDefault(_key, viewImageKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(viewImageKey, out _viewImage);
    }

    public void Reset_roadTexture()
    {
        GDEDataManager.ResetToDefault(_key, roadTextureKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(roadTextureKey, out _roadTexture);
    }

    public void Reset_cliffTexture()
    {
        GDEDataManager.ResetToDefault(_key, cliffTextureKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(cliffTextureKey, out _cliffTexture);
    }

    public void Reset_groundTexture()
    {
        GDEDataManager.ResetToDefault(_key, groundTextureKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(groundTextureKey, out _groundTexture);
    }

    public void Reset_twoTexture()
    {
        GDEDataManager.ResetToDefault(_key, twoTextureKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(twoTextureKey, out _twoTexture);
    }

    public void Reset_bottomTexture()
    {
        GDEDataManager.ResetToDefault(_key, bottomTextureKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(bottomTextureKey, out _bottomTexture);
    }

    public void Reset_skymat()
    {
        GDEDataManager.ResetToDefault(_key, skymatKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(skymatKey, out _skymat);
    }

    public void Reset_info()
    {
        GDEDataManager.ResetToDefault(_key, infoKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(infoKey, out _info);
    }

    public void Reset_sceneShowName()
    {
        GDEDataManager.ResetToDefault(_key, sceneShowNameKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(sceneShowNameKey, out _sceneShowName);
    }

    /// <summary>
    /// Colors follow the same pattern: clear the saved color, then reread it from the dictionary
    /// with TryGetColor.
    /// </summary>
    public void Reset_lightColor()
    {
        GDEDataManager.ResetToDefault(_key, lightColorKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetColor(lightColorKey, out _lightColor);
    }

    public void Reset_skyColor()
    {
        GDEDataManager.ResetToDefault(_key, skyColorKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        dict.TryGetColor(skyColorKey, out _skyColor);
    }

    /// <summary>
    /// Unlike the plain Reset methods, this one restores the link and also resets the linked item's
    /// own values.
    /// </summary>
    public void Reset_unLockItem()
    {
        // Clears the saved link before the reference is reread from the dictionary.
        GDEDataManager.ResetToDefault(_key, unLockItemKey);

        System.Collections.Generic.Dictionary<string, object> dict;

        GDEDataManager.Get(_key, out dict);
        string refUnLockItem;
        dict.TryGetString(unLockItemKey, out refUnLockItem);
        // Resolving the reference gives the default item before any saved override is applied.
        GDEDataManager.DataDictionary.TryGetCustom(refUnLockItem, out _unLockItem);

        // Goes through the property setter, so a saved item that differs from the resolved default
        // is written back under the scene's key.
        unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
        // Resets the nested item's own values too, so a reset here also restores what the item
        // holds.
        unLockItem.ResetAll();
    }

    /// <summary>
    /// Restores all nineteen saved values of the scene, then reloads the object.
    /// </summary>
    public void ResetAll()
    {
        // Only the store is cleared here; most fields keep their old values until the reload at
        // the end.
        GDEDataManager.ResetToDefault(_key, isunlockKey);
        GDEDataManager.ResetToDefault(_key, unLockItemKey);
        GDEDataManager.ResetToDefault(_key, sceneNameKey);
        GDEDataManager.ResetToDefault(_key, moneyKey);
        GDEDataManager.ResetToDefault(_key, usdKey);
        GDEDataManager.ResetToDefault(_key, paykeyKey);
        GDEDataManager.ResetToDefault(_key, viewImageKey);
        GDEDataManager.ResetToDefault(_key, roadTextureKey);
        GDEDataManager.ResetToDefault(_key, cliffTextureKey);
        GDEDataManager.ResetToDefault(_key, groundTextureKey);
        GDEDataManager.ResetToDefault(_key, twoTextureKey);
        GDEDataManager.ResetToDefault(_key, bottomTextureKey);
        GDEDataManager.ResetToDefault(_key, itemSkinKey);
        GDEDataManager.ResetToDefault(_key, lightKey);
        GDEDataManager.ResetToDefault(_key, lightColorKey);
        GDEDataManager.ResetToDefault(_key, skyColorKey);
        GDEDataManager.ResetToDefault(_key, skymatKey);
        GDEDataManager.ResetToDefault(_key, infoKey);
        GDEDataManager.ResetToDefault(_key, sceneShowNameKey);

        // The nested item is handled apart from the rest, since clearing the link alone would
        // leave the item's own saved values in place.
        Reset_unLockItem();

        System.Collections.Generic.Dictionary<string, object> dict;

        // The dictionary fetched here already reflects every reset above.
        GDEDataManager.Get(_key, out dict);
        // Rereads every field from the dictionary and then from saved data, leaving the object in
        // step with the reset store.
        LoadFromDict(_key, dict);
    }

    #endregion
}
}
