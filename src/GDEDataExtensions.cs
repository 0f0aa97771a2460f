/*
 * Static helpers give game code key-based access to GameDataEditor data, which the manager loads
 * from "gde_data". Every lookup goes through GetDataDictionary, and that first runs the one-time
 * InitGDEDataManager, so callers need no separate setup step. Schema-wide fetches turn a type or
 * schema name into a key list with GetKeysList. They then build typed objects one key at a time
 * through TryGetCustom and drop keys that yield null. The list overloads search in-memory lists by
 * each item's Key through GetElementIndex and IsNullOrEmpty, and they log problems rather than
 * throw.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GDEDataExtensions
{
    /// <summary>
    /// Starts true and is cleared after the first Init attempt, so the manager is initialised at
    /// most once for the life of this static class.
    /// </summary>
    static bool initDataFlag = true;

    public static void InitGDEDataManager()
    {
        if (initDataFlag)
        {
            // The flag below is cleared whether or not Init succeeds, so a failed initialisation
            // is logged once and is not retried on later calls.
            if (!GameDataEditor.GDEDataManager.Init("gde_data", false))
            {
                Debug.LogError("Error initializing!");
            }
            initDataFlag = false;
        }
    }

    /// <summary>
    /// Every public lookup funnels through here, so the lazy init has run before the manager's
    /// dictionary is read.
    /// </summary>
    public static Dictionary<string, object> GetDataDictionary()
    {
        InitGDEDataManager();

        return GameDataEditor.GDEDataManager.DataDictionary;
    }

    public static bool TryGetCustom<T>(this string key, out T value) where T : GameDataEditor.IGDEData, new()
    {
        return (GameDataEditor.DictionaryExtensions.TryGetCustom(GetDataDictionary(), key, out value));
    }
    /// <summary>
    /// Returns the loaded object, or null when the wrapped dictionary TryGetCustom reports failure.
    /// </summary>
    public static T TryGetCustom<T>(this string key) where T : GameDataEditor.IGDEData, new()
    {
        T ret = null;
        if (GameDataEditor.DictionaryExtensions.TryGetCustom(GetDataDictionary(), key, out ret))
            return ret;
        else
            return null;
    }
    /// <summary>
    /// Searches a caller-supplied list, not the global dictionary, and returns true only when a
    /// non-null match was found.
    /// </summary>
    public static bool TryGetCustom<T>(List<T> dataList, string key, out T value) where T : GameDataEditor.IGDEData, new()
    {
        value = TryGetCustom(dataList, key);

        if (value != null)
            return true;
        else
            return false;
    }
    public static T TryGetCustom<T>(List<T> dataList, string key) where T : GameDataEditor.IGDEData, new()
    {
        // GetElementIndex returns -1 for an empty key or for no match, and either case becomes a
        // null result here.
        int index = GetElementIndex(dataList, key);
        if (index != -1)
            return dataList[index];
        else
            return null;
    }

    public static List<T> GetDataList<T>() where T : GameDataEditor.IGDEData, new()
    {
        List<string> keyList = GetKeysList<T>();

        return GetDataList<T>(keyList);
    }
    public static List<T> GetDataList<T>(string schema) where T : GameDataEditor.IGDEData, new()
    {
        List<string> keyList = GetKeysList(schema);

        return GetDataList<T>(keyList);
    }

    /// <summary>
    /// Keys that load as null are skipped, so the result can be shorter than dataKeys, and its
    /// indexes need not line up with dataKeys.
    /// </summary>
    public static List<T> GetDataList<T>(List<string> dataKeys) where T : GameDataEditor.IGDEData, new()
    {
        List<T> output = new List<T>();

        for (int i = 0; i < dataKeys.Count; i++)
        {
            T item = TryGetCustom<T>(dataKeys[i]);
            if (item != null)
                output.Add(item);
        }

        return output;
    }

    public static List<string> GetKeysList<T>() where T : GameDataEditor.IGDEData
    {
        // The schema name comes from the type name: "GameDataEditor.GDEUserDataData" has its last
        // '.' at index 14, so 14+1+3 = 18 skips the namespace and the three-letter prefix to leave
        // "UserDataData". Dropping the last four characters then gives "UserData".
        string typeName = typeof(T).ToString();
        typeName = typeName.Substring(Mathf.Clamp(typeName.LastIndexOf(".") + 1, 0, typeName.Length - 1) + 3);
        typeName = typeName.Substring(0, typeName.Length - 4);

        return (GetKeysList(typeName));
    }
    public static List<string> GetKeysList(string schema)
    {
        List<string> dataKeys = null;
        // Called only for its side effect of running the lazy init, and the returned dictionary is
        // discarded.
        GetDataDictionary();

        GameDataEditor.GDEDataManager.GetAllDataKeysBySchema(schema, out dataKeys);
        return dataKeys;
    }
    /// <summary>
    /// Entries must be non-null, because each entry's Key is read directly. Keys come out in list
    /// order, duplicates included.
    /// </summary>
    public static List<string> GetKeysList<T>(List<T> dataValues) where T : GameDataEditor.IGDEData
    {
        List<string> output = new List<string>();
        for (int i = 0; i < dataValues.Count; i++)
        {
            output.Add(dataValues[i].Key);
        }

        return output;
    }

    public static int GetElementIndex<T>(List<T> list, T data) where T : GameDataEditor.IGDEData, new()
    {
        // A null or keyless item maps to an empty key, which the overload below rejects with -1.
        var key = IsNullOrEmpty(data) == true ? string.Empty : data.Key;
        return GetElementIndex(list, key);
    }
    public static int GetElementIndex<T>(List<T> list, string targetKey) where T : GameDataEditor.IGDEData, new()
    {
        int index = -1;

        if (string.IsNullOrEmpty(targetKey))
        {
            Debug.LogError("Data Key is null");
            return index;
        }

        if (!string.IsNullOrEmpty(targetKey))
        {
            // Linear scan in which the first item with a matching Key wins, so later duplicates
            // are never returned. Null or keyless entries are logged and passed over.
            for (int i = 0; i < list.Count; i++)
            {
                if (IsNullOrEmpty(list[i]) == false)
                {
                    if (targetKey == list[i].Key)
                    {
                        index = i;
                        break;
                    }
                }
                else if (IsNullOrEmpty(list[i]))
                    Debug.LogError("Error : list[" + i + "] is null!");
            }
        }
        else
            Debug.LogError(string.Format("Error data of {0} is null!", targetKey));

        return index;
    }

    /// <summary>
    /// Extension usable on any IGDEData that treats a null object and an object whose Key is null
    /// or empty the same way.
    /// </summary>
    public static bool IsNullOrEmpty<T>(this T value) where T : GameDataEditor.IGDEData, new()
    {
        if (value == null || string.IsNullOrEmpty(value.Key))
            return true;
        else
            return false;
    }
    public static bool ExistKey(string key)
    {
        // Checks only the raw loaded dictionary. A missing key is both logged as an error and
        // returned as false.
        bool bResult = GetDataDictionary().ContainsKey(key);
        if (bResult == false)
            Debug.LogError("Null Item Of Target Key:" + key);

        return bResult;
    }
}
