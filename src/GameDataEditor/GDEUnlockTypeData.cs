/*
 * Holds one TypeName value for a data entry and keeps it in step with GDEDataManager. Loading
 * reads TypeName from the entry's dictionary, then passes it to GetString for the composite key
 * "<key>_TypeName". The setter writes back under that same key. The reset methods restore the
 * default through the manager and re-read it, so the cached field matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    [System.Serializable]
    public class GDEUnlockTypeData : IGDEData, IGDEPropertyTypeName
    {
        [SerializeField]
        private string _TypeName;
              
        public GDEUnlockTypeData ()
        {
            _key = string.Empty;
        }
        public GDEUnlockTypeData (string key)
        {
            _key = key;
        }
              
        private static string TypeNameKey = "TypeName";
              
        public string TypeName {
            get {
                return _TypeName;
            }
            set {
                // Writes only on change: with key "a", setting "x" stores under "a_TypeName", and
                // assigning "x" again makes no call.
                if (_TypeName != value) {
                    _TypeName = value;
                    GDEDataManager.SetString (_key + "_" + TypeNameKey, _TypeName);
                }
            }
        }
              
        public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null) {
                LoadFromSavedData (dataKey);
                return;
            }
                     
            // The dictionary value is read first and then becomes the second argument to GetString
            // inside LoadFromSavedData.
            dict.TryGetString (TypeNameKey, out _TypeName);
            LoadFromSavedData (dataKey);
            return;
        }
              
        public override void LoadFromSavedData (string dataKey)
        {
            _key = dataKey;
            _TypeName = GDEDataManager.GetString (_key + "_" + TypeNameKey, _TypeName);
        }
              
        public void Reset_TypeName ()
        {
            GDEDataManager.ResetToDefault (_key, TypeNameKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            // Re-reading the dictionary after the reset copies the restored default into the
            // cached field, and saved data is not consulted here.
            dict.TryGetString (TypeNameKey, out _TypeName);
        }
        public void ResetAll ()
        {
            //Sets and saves all values in this class to their default value. Also resets the cached references in this object.
            GDEDataManager.ResetToDefault (_key, TypeNameKey);
                         
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            LoadFromDict (_key, dict);
        }
    }
}
