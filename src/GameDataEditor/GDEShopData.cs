/*
 * Holds a shop entry made of a flag, an icon name and a reference to a GDEUnLockItemData, and
 * saves each change through GDEDataManager under "key_field". In the supplied dictionary the
 * reference is an id string. Loading resolves that id through GDEDataManager.DataDictionary and
 * then passes the resolved item as the fallback for a saved custom read. Resetting the reference
 * also calls ResetAll on the referenced item, so ResetAll on a shop entry reaches into the unlock
 * item's own fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    [Serializable]
    public class GDEShopData : IGDEData,
		IGDEPropertyHotFlag,
		IGDEPropertyIcon,
		IGDEPropertyUnLockItem
    {
        /// <summary>
        /// Unity serializes private fields marked SerializeField along with the object.
        /// </summary>
        [SerializeField]
        private bool _hotFlag;
        [SerializeField]
        private string _icon;
        [SerializeField]
        private GDEUnLockItemData _unLockItem;
        public GDEShopData()
		{
			_key = string.Empty;
		}
		public GDEShopData(string key)
		{
			_key = key;
		}
		/// <summary>
		/// Field names used as dictionary keys and as suffixes of the saved keys, for example
		/// "Shop1_icon" for a record keyed "Shop1".
		/// </summary>
		private static string hotFlagKey = "hotFlag";
		private static string iconKey = "icon";
		private static string unLockItemKey = "unLockItem";
		
        public bool hotFlag
		{
		    get
		    {
				return _hotFlag;
		    }
		    set
		    {
				if(_hotFlag != value)
				{
					_hotFlag = value;
					GDEDataManager.SetBool(_key+"_"+hotFlagKey,_hotFlag);
				}
		    }
		}
        public string icon
		{
		    get
		    {
				return _icon;
		    }
		    set
		    {
				// String != compares contents, so assigning an equal string built elsewhere makes
				// no write.
				if(_icon != value)
				{
					_icon = value;
					GDEDataManager.SetString(_key+"_"+iconKey,_icon);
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
				// GDEUnLockItemData declares no equality operator, so this compares references,
				// and a different object holding the same data still triggers a write.
				if(_unLockItem != value)
				{
					_unLockItem = value;
					GDEDataManager.SetCustom(_key+"_"+unLockItemKey,_unLockItem);
				}
		    }
		}
        public override void LoadFromDict(string dataKey, System.Collections.Generic.Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)
                LoadFromSavedData(dataKey);
            else
            {
                dict.TryGetBool(hotFlagKey, out _hotFlag);
                dict.TryGetString(iconKey, out _icon);
                // The dictionary stores the item's id, not the item; the next line looks that id
                // up among the records in DataDictionary.
                string unLockItemId;
                dict.TryGetString(unLockItemKey, out unLockItemId);
                GDEDataManager.DataDictionary.TryGetCustom(unLockItemId, out _unLockItem);
                // Runs last so the resolved item becomes the fallback for the saved custom read.
                LoadFromSavedData(dataKey);
            }
        }
        public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
	        _hotFlag = GDEDataManager.GetBool(_key+"_"+hotFlagKey,_hotFlag);
	        _icon = GDEDataManager.GetString(_key+"_"+iconKey,_icon);
	        _unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
		}

        public void Reset_hotFlag()
        {
            GDEDataManager.ResetToDefault(_key, hotFlagKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(hotFlagKey, out _hotFlag);
        }
        public void Reset_icon()
        {
            GDEDataManager.ResetToDefault(_key, iconKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(iconKey, out _icon);
        }
        public void Reset_unLockItem()
        {
            GDEDataManager.ResetToDefault(_key, unLockItemKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            string unLockItemId;
            dict.TryGetString(unLockItemKey, out unLockItemId);
            GDEDataManager.DataDictionary.TryGetCustom(unLockItemId, out _unLockItem);
            // Assigns through the property instead of the field, so the setter saves the result
            // whenever it is a different object from the one just resolved.
            unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
            // Cascades the reset into the referenced item; it assumes the lookup above produced an
            // item to call ResetAll on.
            unLockItem.ResetAll();
        }

        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, iconKey);
            GDEDataManager.ResetToDefault(_key, unLockItemKey);
            GDEDataManager.ResetToDefault(_key, hotFlagKey);

            // Resets the unLockItem key a second time and also resets the nested item before the
            // final reload.
            Reset_unLockItem();

            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key,dict);
        }
    }
}
