// Stand-in for Game Data Editor's GDEDataManager: loads the JSON data records and keeps changed fields in PlayerPrefs.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        /// <summary>Record key to record (field name to plain value); "_gdeSchema" names the record's schema.</summary>
        public static Dictionary<string, object> DataDictionary = new Dictionary<string, object>();
        public const string SchemaKey = "_gdeSchema";

        /// <summary>Loads the text asset of that name from Resources. The data is plain JSON (encrypted is not used by the game).</summary>
        public static bool Init(string dataFileName, bool encrypted)
        {
            TextAsset asset = Resources.Load<TextAsset>(dataFileName);
            if (asset == null)
                return false;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(asset.text))
                    DataDictionary = (Dictionary<string, object>)ToPlain(doc.RootElement);
                return true;
            }
            catch (JsonException e)
            {
                Debug.LogException(e);
                return false;
            }
        }

        static object ToPlain(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                        dict[p.Name] = ToPlain(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                        list.Add(ToPlain(item));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        /// <summary>Keys of all records of the schema, in file order.</summary>
        public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
        {
            keys = new List<string>();
            foreach (var pair in DataDictionary)
            {
                var record = pair.Value as Dictionary<string, object>;
                if (record != null && record.TryGetValue(SchemaKey, out object s) && (s as string) == schema)
                    keys.Add(pair.Key);
            }
            return keys.Count > 0;
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            object value = null;
            if (key != null)
                DataDictionary.TryGetValue(key, out value);
            data = value as Dictionary<string, object>;
            return data != null;
        }

        /// <summary>Drops the saved value of the field, so the record's default counts again.</summary>
        public static void ResetToDefault(string itemName, string fieldName)
        {
            PlayerPrefs.DeleteKey(itemName + "_" + fieldName);
        }

        public static bool GetBool(string key, bool defaultVal) { return PlayerPrefs.GetInt(key, defaultVal ? 1 : 0) != 0; }
        public static int GetInt(string key, int defaultVal) { return PlayerPrefs.GetInt(key, defaultVal); }
        public static float GetFloat(string key, float defaultVal) { return PlayerPrefs.GetFloat(key, defaultVal); }
        public static string GetString(string key, string defaultVal) { return PlayerPrefs.GetString(key, defaultVal); }

        public static Color GetColor(string key, Color defaultVal)
        {
            if (!PlayerPrefs.HasKey(key))
                return defaultVal;
            string[] c = PlayerPrefs.GetString(key).Split(',');
            return new Color(ParseFloat(c[0]), ParseFloat(c[1]), ParseFloat(c[2]), ParseFloat(c[3]));
        }

        /// <summary>A saved reference is the key of the other record.</summary>
        public static T GetCustom<T>(string key, T defaultVal) where T : class, new()
        {
            if (!PlayerPrefs.HasKey(key))
                return defaultVal;
            T value;
            DataDictionary.TryGetCustom(PlayerPrefs.GetString(key), out value);
            return value;
        }

        /// <summary>A saved list is the comma-separated keys of its records.</summary>
        public static List<T> GetCustomList<T>(string key, List<T> defaultVal) where T : class, new()
        {
            if (!PlayerPrefs.HasKey(key))
                return defaultVal;
            var list = new List<T>();
            foreach (string itemKey in PlayerPrefs.GetString(key).Split(','))
            {
                T value;
                if (DataDictionary.TryGetCustom(itemKey, out value))
                    list.Add(value);
            }
            return list;
        }

        public static void SetBool(string key, bool val) { PlayerPrefs.SetInt(key, val ? 1 : 0); }
        public static void SetInt(string key, int val) { PlayerPrefs.SetInt(key, val); }
        public static void SetFloat(string key, float val) { PlayerPrefs.SetFloat(key, val); }
        public static void SetString(string key, string val) { PlayerPrefs.SetString(key, val); }

        public static void SetColor(string key, Color val)
        {
            PlayerPrefs.SetString(key, string.Join(",", new[] { val.r, val.g, val.b, val.a }.Select(f => f.ToString(CultureInfo.InvariantCulture))));
        }

        public static void SetCustom<T>(string key, T val) where T : class
        {
            PlayerPrefs.SetString(key, val == null ? string.Empty : DictionaryExtensions.KeyOf(val));
        }

        public static void SetCustomList<T>(string key, List<T> val) where T : class
        {
            PlayerPrefs.SetString(key, string.Join(",", val.ConvertAll(DictionaryExtensions.KeyOf)));
        }

        internal static float ParseFloat(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    }
}
