/*
 * Holds one unlockable item record: four integer values, five strings and references to a
 * GDEUnlockTypeData and a GDEItemTypeData. Each property setter saves its value through
 * GDEDataManager under "key_field" when the value changes. The references go through SetCustom,
 * the other values through SetInt or SetString. Loading copies the plain values from the supplied
 * dictionary and resolves the two references from id strings through DataDictionary. It then
 * passes everything as fallbacks to LoadFromSavedData. The shop and offer records reach this class
 * through their unLockItem values, and their reset methods call ResetAll here, which in turn calls
 * ResetAll on both referenced type records. A reset at the top of that chain therefore reaches
 * down three levels.
 */
using System;
using UnityEngine;

namespace GameDataEditor
{
    [Serializable]
    public class GDEUnLockItemData : IGDEData,
		IGDEPropertyCoin,
		IGDEPropertyFirstPurchaseIcon,
		IGDEPropertyFirstPurchaseListOrder,
		IGDEPropertyFirstPurchaseUnlock,
		IGDEPropertyGoodCount,
		IGDEPropertyInfo,
		IGDEPropertyItemType,
		IGDEPropertyOutletsPurchaseListOrder,
		IGDEPropertyPurchaseId,
		IGDEPropertyUnlockType,
		IGDEPropertyUsd
    {
        /// <summary>
        /// The four integers, five strings and two references are each saved under their own key;
        /// only the references use the custom get and set calls.
        /// </summary>
        [SerializeField]
        private int _goodCount;
        [SerializeField]
        private int _outletsPurchaseListOrder;
        [SerializeField]
        private int _firstPurchaseListOrder;
        [SerializeField]
        private int _coin;
        /// <summary>
        /// _usd is held as a string, so its value is stored and compared as text and is not parsed
        /// as a number here.
        /// </summary>
        [SerializeField]
        private string _usd;
        [SerializeField]
        private string _purchaseId;
        [SerializeField]
        private string _firstPurchaseUnlock;
        [SerializeField]
        private string _firstPurchaseIcon;
        [SerializeField]
        private string _info;
        [SerializeField]
        private GDEUnlockTypeData _unlockType;
        [SerializeField]
        private GDEItemTypeData _itemType;
        /// <summary>
        /// Leaves the key empty, so setters called before a load write to keys such as "_coin".
        /// </summary>
        public GDEUnLockItemData()
		{
			_key = string.Empty;
		}
		public GDEUnLockItemData(string key)
		{
			_key = key;
		}
		/// <summary>
		/// Eleven field names, each used as a dictionary key and as the suffix of a saved key; a
		/// record keyed "Item7" saves coin under "Item7_coin".
		/// </summary>
		private static string goodCountKey = "goodCount";
		private static string outletsPurchaseListOrderKey = "outletsPurchaseListOrder";
		private static string firstPurchaseListOrderKey = "firstPurchaseListOrder";
		private static string coinKey = "coin";
		private static string usdKey = "usd";
		private static string purchaseIdKey = "purchaseId";
		private static string firstPurchaseUnlockKey = "firstPurchaseUnlock";
		private static string firstPurchaseIconKey = "firstPurchaseIcon";
		private static string infoKey = "info";
		private static string unlockTypeKey = "unlockType";
		private static string itemTypeKey = "itemType";
		
        public int goodCount
		{
		    get
		    {
				return _goodCount;
		    }
		    set
		    {
				// Writes only on a real change, so repeated assignment of the same count makes no
				// storage call.
				if(_goodCount != value)
				{
					_goodCount = value;
					GDEDataManager.SetInt(_key+"_"+goodCountKey,_goodCount);
				}
		    }
		}
        public int outletsPurchaseListOrder
		{
		    get
		    {
				return _outletsPurchaseListOrder;
		    }
		    set
		    {
				if(_outletsPurchaseListOrder != value)
				{
					_outletsPurchaseListOrder = value;
					GDEDataManager.SetInt(_key+"_"+outletsPurchaseListOrderKey,_outletsPurchaseListOrder);
				}
		    }
		}
        public int firstPurchaseListOrder
		{
		    get
		    {
				return _firstPurchaseListOrder;
		    }
		    set
		    {
				if(_firstPurchaseListOrder != value)
				{
					_firstPurchaseListOrder = value;
					GDEDataManager.SetInt(_key+"_"+firstPurchaseListOrderKey,_firstPurchaseListOrder);
				}
		    }
		}
        public int coin
		{
		    get
		    {
				return _coin;
		    }
		    set
		    {
				if(_coin != value)
				{
					_coin = value;
					GDEDataManager.SetInt(_key+"_"+coinKey,_coin);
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
				// String != compares contents, so an equal string assigned again makes no write,
				// while switching between null and empty counts as a change.
				if(_usd != value)
				{
					_usd = value;
					GDEDataManager.SetString(_key+"_"+usdKey,_usd);
				}
		    }
		}
        public string purchaseId
		{
		    get
		    {
				return _purchaseId;
		    }
		    set
		    {
				if(_purchaseId != value)
				{
					_purchaseId = value;
					GDEDataManager.SetString(_key+"_"+purchaseIdKey,_purchaseId);
				}
		    }
		}
        public string firstPurchaseUnlock
		{
		    get
		    {
				return _firstPurchaseUnlock;
		    }
		    set
		    {
				if(_firstPurchaseUnlock != value)
				{
					_firstPurchaseUnlock = value;
					GDEDataManager.SetString(_key+"_"+firstPurchaseUnlockKey,_firstPurchaseUnlock);
				}
		    }
		}
        public string firstPurchaseIcon
		{
		    get
		    {
				return _firstPurchaseIcon;
		    }
		    set
		    {
				if(_firstPurchaseIcon != value)
				{
					_firstPurchaseIcon = value;
					GDEDataManager.SetString(_key+"_"+firstPurchaseIconKey,_firstPurchaseIcon);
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
				if(_info != value)
				{
					_info = value;
					GDEDataManager.SetString(_key+"_"+infoKey,_info);
				}
		    }
		}
        public GDEUnlockTypeData unlockType
		{
		    get
		    {
				return _unlockType;
		    }
		    set
		    {
				// When the reference differs, SetCustom saves it under "key_unlockType"; the
				// comparison follows whatever equality GDEUnlockTypeData uses.
				if(_unlockType != value)
				{
					_unlockType = value;
					GDEDataManager.SetCustom(_key+"_"+unlockTypeKey,_unlockType);
				}
		    }
		}
        public GDEItemTypeData itemType
		{
		    get
		    {
				return _itemType;
		    }
		    set
		    {
				// Same pattern as unlockType, saving under "key_itemType".
				if(_itemType != value)
				{
					_itemType = value;
					GDEDataManager.SetCustom(_key+"_"+itemTypeKey,_itemType);
				}
		    }
		}
        public override void LoadFromDict(string dataKey, System.Collections.Generic.Dictionary<string, object> dict)
        {
            _key = dataKey;
            // With no dictionary the current field values, including the two references, become
            // the fallbacks for the saved reads.
            if (dict == null)
                LoadFromSavedData(dataKey);
            else
            {
                // Plain values are copied straight from the dictionary under their bare field
                // names.
                dict.TryGetInt(goodCountKey, out _goodCount);
                dict.TryGetInt(outletsPurchaseListOrderKey, out _outletsPurchaseListOrder);
                dict.TryGetInt(firstPurchaseListOrderKey, out _firstPurchaseListOrder);
                dict.TryGetInt(coinKey, out _coin);
                dict.TryGetString(usdKey, out _usd);
                dict.TryGetString(purchaseIdKey, out _purchaseId);
                dict.TryGetString(firstPurchaseUnlockKey, out _firstPurchaseUnlock);
                dict.TryGetString(firstPurchaseIconKey, out _firstPurchaseIcon);
                dict.TryGetString(infoKey, out _info);
                // Both references are stored as id strings and resolved through DataDictionary,
                // the same lookup the shop and offer records use for their unLockItem.
                string unlockTypeId;
                dict.TryGetString(unlockTypeKey, out unlockTypeId);
                GDEDataManager.DataDictionary.TryGetCustom(unlockTypeId, out _unlockType);
                string itemTypeId;
                dict.TryGetString(itemTypeKey, out itemTypeId);
                GDEDataManager.DataDictionary.TryGetCustom(itemTypeId, out _itemType);
                // Runs after every dictionary read so the copied and resolved values are the
                // fallbacks for the saved reads.
                LoadFromSavedData(dataKey);
            }
        }
        public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
	        // Each read passes the field's current value as its fallback argument and stores the
	        // result back in the field.
	        _goodCount = GDEDataManager.GetInt(_key+"_"+goodCountKey,_goodCount);
	        _outletsPurchaseListOrder = GDEDataManager.GetInt(_key+"_"+outletsPurchaseListOrderKey,_outletsPurchaseListOrder);
	        _firstPurchaseListOrder = GDEDataManager.GetInt(_key+"_"+firstPurchaseListOrderKey,_firstPurchaseListOrder);
	        _coin = GDEDataManager.GetInt(_key+"_"+coinKey,_coin);
	        _usd = GDEDataManager.GetString(_key+"_"+usdKey,_usd);
	        _purchaseId = GDEDataManager.GetString(_key+"_"+purchaseIdKey,_purchaseId);
	        _firstPurchaseUnlock = GDEDataManager.GetString(_key+"_"+firstPurchaseUnlockKey,_firstPurchaseUnlock);
	        _firstPurchaseIcon = GDEDataManager.GetString(_key+"_"+firstPurchaseIconKey,_firstPurchaseIcon);
	        _info = GDEDataManager.GetString(_key+"_"+infoKey,_info);
	        // Custom entries are read with the composed key, for example "Item7_unlockType", and
	        // the resolved reference as the fallback.
	        _unlockType = GDEDataManager.GetCustom<GDEUnlockTypeData>(_key + "_" + unlockTypeKey, _unlockType);
	        _itemType = GDEDataManager.GetCustom<GDEItemTypeData>(_key + "_" + itemTypeKey, _itemType);
		}

        public void Reset_goodCount()
        {
            // Calls ResetToDefault, then copies the value back from this record's dictionary so
            // memory matches the reset entry.
            GDEDataManager.ResetToDefault(_key, goodCountKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(goodCountKey, out _goodCount);
        }
        public void Reset_outletsPurchaseListOrder()
        {
            GDEDataManager.ResetToDefault(_key, outletsPurchaseListOrderKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(outletsPurchaseListOrderKey, out _outletsPurchaseListOrder);
        }
        public void Reset_firstPurchaseListOrder()
        {
            GDEDataManager.ResetToDefault(_key, firstPurchaseListOrderKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(firstPurchaseListOrderKey, out _firstPurchaseListOrder);
        }
        public void Reset_coin()
        {
            GDEDataManager.ResetToDefault(_key, coinKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(coinKey, out _coin);
        }
        public void Reset_usd()
        {
            GDEDataManager.ResetToDefault(_key, usdKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // The string reset follows the integer pattern and uses TryGetString.
            dict.TryGetString(usdKey, out _usd);
        }
        public void Reset_purchaseId()
        {
            GDEDataManager.ResetToDefault(_key, purchaseIdKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(purchaseIdKey, out _purchaseId);
        }
        public void Reset_firstPurchaseUnlock()
        {
            GDEDataManager.ResetToDefault(_key, firstPurchaseUnlockKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(firstPurchaseUnlockKey, out _firstPurchaseUnlock);
        }
        public void Reset_firstPurchaseIcon()
        {
            GDEDataManager.ResetToDefault(_key, firstPurchaseIconKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(firstPurchaseIconKey, out _firstPurchaseIcon);
        }
        public void Reset_info()
        {
            GDEDataManager.ResetToDefault(_key, infoKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(infoKey, out _info);
        }
        public void Reset_unlockType()
        {
            GDEDataManager.ResetToDefault(_key, unlockTypeKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            string unlockTypeId;
            dict.TryGetString(unlockTypeKey, out unlockTypeId);
            // Resolves the id from the dictionary into the field, then offers that reference as
            // the fallback for the saved custom read on the next line.
            GDEDataManager.DataDictionary.TryGetCustom(unlockTypeId, out _unlockType);
            // Assigning through the property lets the setter save the result when it differs from
            // the reference just resolved.
            unlockType = GDEDataManager.GetCustom<GDEUnlockTypeData>(_key + "_" + unlockTypeKey, _unlockType);
            // Cascades into the referenced type record; it relies on a reference being present
            // after the two lookups.
            unlockType.ResetAll();
        }
        public void Reset_itemType()
        {
            GDEDataManager.ResetToDefault(_key, itemTypeKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            string itemTypeId;
            dict.TryGetString(itemTypeKey, out itemTypeId);
            GDEDataManager.DataDictionary.TryGetCustom(itemTypeId, out _itemType);
            // Same order as in Reset_unlockType: resolve by id, overlay the saved value, assign
            // through the setter, then cascade.
            itemType = GDEDataManager.GetCustom<GDEItemTypeData>(_key + "_" + itemTypeKey, _itemType);
            itemType.ResetAll();
        }

        public void ResetAll()
        {
            // Calls ResetToDefault for all eleven keys, including both reference keys, before the
            // reference resets below run again.
            GDEDataManager.ResetToDefault(_key, goodCountKey);
            GDEDataManager.ResetToDefault(_key, unlockTypeKey);
            GDEDataManager.ResetToDefault(_key, itemTypeKey);
            GDEDataManager.ResetToDefault(_key, outletsPurchaseListOrderKey);
            GDEDataManager.ResetToDefault(_key, firstPurchaseListOrderKey);
            GDEDataManager.ResetToDefault(_key, coinKey);
            GDEDataManager.ResetToDefault(_key, usdKey);
            GDEDataManager.ResetToDefault(_key, purchaseIdKey);
            GDEDataManager.ResetToDefault(_key, firstPurchaseUnlockKey);
            GDEDataManager.ResetToDefault(_key, firstPurchaseIconKey);
            GDEDataManager.ResetToDefault(_key, infoKey);

            // Each call resets its key a second time and also resets the referenced record.
            Reset_unlockType();
            Reset_itemType();

            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // The final reload copies every field from the dictionary and saved data, so values
            // changed during the cascades are replaced by the reloaded ones.
            LoadFromDict(_key,dict);
        }
    }
}
