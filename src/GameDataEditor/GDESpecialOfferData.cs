/*
 * Holds a timed offer record with an availability flag, three integer timings, an icon name, one
 * GDEUnLockItemData reference and a list of further GDEUnLockItemData entries. Each scalar or
 * reference change is saved through GDEDataManager under "key_field" by its property setter. The
 * list is a plain public field, and only Set_items saves it. Loading copies values from the
 * supplied dictionary, resolves the single item by id, reads the list directly, and then passes
 * all of these as fallbacks to LoadFromSavedData. The reset path calls ResetAll on the single item
 * and on each list element, so one ResetAll reaches every nested unlock item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    [Serializable]
    public class GDESpecialOfferData : IGDEData,
		IGDEPropertyAvailable,
		IGDEPropertyIcon,
		IGDEPropertyNormalWaitTime,
		IGDEPropertyPurchaseWaitTime,
		IGDEPropertyShowDuration,
		IGDEPropertyUnLockItem
    {
        [SerializeField]
        private bool _available;
        [SerializeField]
        private int _showDuration;
        [SerializeField]
        private int _normalWaitTime;
        [SerializeField]
        private int _purchaseWaitTime;
        [SerializeField]
        private string _icon;
        [SerializeField]
        private GDEUnLockItemData _unLockItem;
        /// <summary>
        /// A public field with no setter hook, so changing the list or its elements saves nothing
        /// until Set_items writes the whole list.
        /// </summary>
        public List<GDEUnLockItemData> items;
        public GDESpecialOfferData()
		{
			_key = string.Empty;
		}
		public GDESpecialOfferData(string key)
		{
			_key = key;
		}
		/// <summary>
		/// Field names used as dictionary keys and as suffixes of the saved keys; "items" names the
		/// list entry.
		/// </summary>
		private static string availableKey = "available";
		private static string showDurationKey = "showDuration";
		private static string normalWaitTimeKey = "normalWaitTime";
		private static string purchaseWaitTimeKey = "purchaseWaitTime";
		private static string iconKey = "icon";
		private static string unLockItemKey = "unLockItem";
		private static string itemsKey = "items";
		
        public bool available
		{
		    get
		    {
				return _available;
		    }
		    set
		    {
				if(_available != value)
				{
					_available = value;
					GDEDataManager.SetBool(_key+"_"+availableKey,_available);
				}
		    }
		}
        public int showDuration
		{
		    get
		    {
				return _showDuration;
		    }
		    set
		    {
				// The integer setters write only when the new value differs, as with the other
				// properties.
				if(_showDuration != value)
				{
					_showDuration = value;
					GDEDataManager.SetInt(_key+"_"+showDurationKey,_showDuration);
				}
		    }
		}
        public int normalWaitTime
		{
		    get
		    {
				return _normalWaitTime;
		    }
		    set
		    {
				if(_normalWaitTime != value)
				{
					_normalWaitTime = value;
					GDEDataManager.SetInt(_key+"_"+normalWaitTimeKey,_normalWaitTime);
				}
		    }
		}
        public int purchaseWaitTime
		{
		    get
		    {
				return _purchaseWaitTime;
		    }
		    set
		    {
				if(_purchaseWaitTime != value)
				{
					_purchaseWaitTime = value;
					GDEDataManager.SetInt(_key+"_"+purchaseWaitTimeKey,_purchaseWaitTime);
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
				if(_icon != value)
				{
					// Saves under "key_icon"; with an empty key the entry is just "_icon".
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
				if(_unLockItem != value)
				{
					// The comparison is by reference, because GDEUnLockItemData declares no
					// equality operator.
					_unLockItem = value;
					GDEDataManager.SetCustom(_key+"_"+unLockItemKey,_unLockItem);
				}
		    }
		}
        public void Set_items()
        {
            // Writes the whole list in one call, for example under "Offer1_items" for a record
            // keyed "Offer1", whatever changed.
            GDEDataManager.SetCustomList(_key+"_"+itemsKey, items);
        }
        public override void LoadFromDict(string dataKey, System.Collections.Generic.Dictionary<string, object> dict)
        {
            _key = dataKey;
            // With no dictionary the fields, including the list, keep their current values as
            // fallbacks for the saved reads.
            if (dict == null)
                LoadFromSavedData(dataKey);
            else
            {
                dict.TryGetBool(availableKey, out _available);
                dict.TryGetInt(showDurationKey, out _showDuration);
                dict.TryGetInt(normalWaitTimeKey, out _normalWaitTime);
                dict.TryGetInt(purchaseWaitTimeKey, out _purchaseWaitTime);
                dict.TryGetString(iconKey, out _icon);
                string unLockItemId;
                // The single item is stored as an id string and resolved through DataDictionary in
                // the next step.
                dict.TryGetString(unLockItemKey, out unLockItemId);
                GDEDataManager.DataDictionary.TryGetCustom(unLockItemId, out _unLockItem);
                // The list is read from the dictionary with TryGetCustomList, without the separate
                // id lookup used for unLockItem.
                dict.TryGetCustomList(itemsKey, out items);
                // Runs after all dictionary reads so those values act as fallbacks for the saved
                // reads.
                LoadFromSavedData(dataKey);
            }
        }
        public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
	        _available = GDEDataManager.GetBool(_key+"_"+availableKey,_available);
	        _showDuration = GDEDataManager.GetInt(_key+"_"+showDurationKey,_showDuration);
	        _normalWaitTime = GDEDataManager.GetInt(_key+"_"+normalWaitTimeKey,_normalWaitTime);
	        _purchaseWaitTime = GDEDataManager.GetInt(_key+"_"+purchaseWaitTimeKey,_purchaseWaitTime);
	        _icon = GDEDataManager.GetString(_key+"_"+iconKey,_icon);
	        _unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
	        // The list goes through the same fallback pattern as the scalar fields, keyed
	        // "key_items".
	        items = GDEDataManager.GetCustomList<GDEUnLockItemData>(_key+"_"+itemsKey,items);
		}

        public void Reset_available()
        {
            // Calls ResetToDefault, then copies the field from this record's dictionary so memory
            // matches the reset entry.
            GDEDataManager.ResetToDefault(_key, availableKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(availableKey, out _available);
        }
        public void Reset_showDuration()
        {
            GDEDataManager.ResetToDefault(_key, showDurationKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(showDurationKey, out _showDuration);
        }
        public void Reset_normalWaitTime()
        {
            GDEDataManager.ResetToDefault(_key, normalWaitTimeKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(normalWaitTimeKey, out _normalWaitTime);
        }
        public void Reset_purchaseWaitTime()
        {
            GDEDataManager.ResetToDefault(_key, purchaseWaitTimeKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(purchaseWaitTimeKey, out _purchaseWaitTime);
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
            // Assigning through the property saves the result when it is a different object from
            // the one just resolved.
            unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
            // Cascades the reset into the referenced item, which must exist at this point.
            unLockItem.ResetAll();
        }
        public void Reset_items()
        {
            GDEDataManager.ResetToDefault(_key, itemsKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // Reads the list from the dictionary, passes it as the fallback for the saved list,
            // then resets each element; with three elements ResetAll runs three times, once per
            // item, and each run also resets that item's own references.
            dict.TryGetCustomList(itemsKey, out items);
            items = GDEDataManager.GetCustomList<GDEUnLockItemData>(_key+"_"+itemsKey, items );
            items.ForEach(x => x.ResetAll() );
        }

        public void ResetAll()
        {
            // Calls ResetToDefault for all seven keys; the two calls after them repeat the
            // unLockItem and items resets and add the nested cascades.
            GDEDataManager.ResetToDefault(_key, iconKey);
            GDEDataManager.ResetToDefault(_key, availableKey);
            GDEDataManager.ResetToDefault(_key, itemsKey);
            GDEDataManager.ResetToDefault(_key, unLockItemKey);
            GDEDataManager.ResetToDefault(_key, showDurationKey);
            GDEDataManager.ResetToDefault(_key, normalWaitTimeKey);
            GDEDataManager.ResetToDefault(_key, purchaseWaitTimeKey);

            Reset_unLockItem();
            Reset_items();

            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // A final LoadFromDict re-reads every field, so values changed during the cascades are
            // replaced by the reloaded ones.
            LoadFromDict(_key,dict);
        }
    }
}
