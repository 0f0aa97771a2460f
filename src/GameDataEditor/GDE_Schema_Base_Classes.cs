/*
 * Defines the abstract base that GDEUnlockTypeData and GDEUserDataData extend: a serialized key
 * and two load methods. It also defines the marker attribute placed on that key.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        [SerializeField]
        [ReadOnly]
        protected string _key;

        /// <summary>
        /// Read-only to outside code; subclasses assign the protected _key field directly in their
        /// constructors and load methods.
        /// </summary>
        public string Key {
            get {
                return _key;
            }
            private set {
                _key = value;
            }
        }
              
        public abstract void LoadFromDict (string key, Dictionary<string, object> dict);
        public abstract void LoadFromSavedData (string key);
    }

    /// <summary>
    /// Marker with no members, applied to _key.
    /// </summary>
    public class ReadOnlyAttribute : PropertyAttribute
    {
    }
}
