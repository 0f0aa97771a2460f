// Stand-in for Game Data Editor's DictionaryExtensions: typed reads of record fields and of records referenced by key.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace GameDataEditor
{
    public static class DictionaryExtensions
    {
        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
        {
            object o = Field(dict, key);
            value = o is bool b && b;
            return o is bool;
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            object o = Field(dict, key);
            value = o is long || o is double ? Convert.ToInt32(o) : 0;
            return o is long || o is double;
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
        {
            object o = Field(dict, key);
            value = o is long || o is double ? Convert.ToSingle(o) : 0f;
            return o is long || o is double;
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            value = Field(dict, key) as string;
            return value != null;
        }

        /// <summary>A colour is written as {"r":..,"g":..,"b":..,"a":..}; a missing alpha is 1.</summary>
        public static bool TryGetColor(this Dictionary<string, object> dict, string key, out Color value)
        {
            var c = Field(dict, key) as Dictionary<string, object>;
            value = default(Color);
            if (c == null)
                return false;
            float r, g, b, a;
            c.TryGetFloat("r", out r);
            c.TryGetFloat("g", out g);
            c.TryGetFloat("b", out b);
            if (!c.TryGetFloat("a", out a))
                a = 1f;
            value = new Color(r, g, b, a);
            return true;
        }

        /// <summary>Makes a new T from the record of that key (dict is the data dictionary), saved fields applied.</summary>
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : class, new()
        {
            value = null;
            object record = null;
            if (key == null || !dict.TryGetValue(key, out record) || !(record is Dictionary<string, object>))
                return false;
            value = new T();
            typeof(T).GetMethod("LoadFromDict").Invoke(value, BindingFlags.DoNotWrapExceptions, null, new object[] { key, record }, null);
            return true;
        }

        /// <summary>The field is a list of record keys; each is read from the data dictionary. Missing: an empty list.</summary>
        public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> value) where T : class, new()
        {
            value = new List<T>();
            var keys = Field(dict, key) as List<object>;
            if (keys == null)
                return false;
            foreach (object itemKey in keys)
            {
                T item;
                if (GDEDataManager.DataDictionary.TryGetCustom(itemKey as string, out item))
                    value.Add(item);
            }
            return true;
        }

        internal static string KeyOf<T>(T data)
        {
            return (string)data.GetType().GetProperty("Key").GetValue(data);
        }

        static object Field(Dictionary<string, object> dict, string key)
        {
            object o = null;
            if (dict != null && key != null)
                dict.TryGetValue(key, out o);
            return o;
        }
    }
}
