/*
 * Holds one item record (unlock flag, money, resource and icon strings, paint color and a nested
 * GDEUnLockItemData) and passes every change to GDEDataManager. Each field is stored under a
 * composite key made of the record key, an underscore and the field name, so record "sword" keeps
 * money under "sword_money". Loading runs LoadFromDict first, which fills fields from the
 * definition dictionary, then LoadFromSavedData, which replaces each field with what
 * GDEDataManager returns for its composite key. The Reset methods call
 * GDEDataManager.ResetToDefault and then reread the field from the dictionary that
 * GDEDataManager.Get returns for the record.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

namespace GameDataEditor
{
	[System.SerializableAttribute]
	public class GDEItemData : IGDEData, 
	                           IGDEPropertyIcon, IGDEPropertyIsunlock, IGDEPropertyMoney, IGDEPropertyPaintcolor, IGDEPropertyResouce, IGDEPropertyUnLockItem
	{

		[UnityEngine.SerializeField]
		private bool _isunlock;

		[UnityEngine.SerializeField]
		private int _money;

		[UnityEngine.SerializeField]
		private string _resouce;

		[UnityEngine.SerializeField]
		private string _icon;

		[UnityEngine.SerializeField]
		private Color _paintcolor;

		/// <summary>
		/// Loaded by name: the definition dictionary holds a string under unLockItemKey, and that
		/// string is looked up in GDEDataManager.DataDictionary to get this object.
		/// </summary>
		[UnityEngine.SerializeField]
		private GDEUnLockItemData _unLockItem;

		public GDEItemData()
		{
			_key = string.Empty;
		}
	
		public GDEItemData(string key)
		{
			_key = key;
		}
	
		/// <summary>
		/// Field names, used both as keys into the definition dictionary and as the suffix of each
		/// composite stored key.
		/// </summary>
		private static readonly string isunlockKey = "isunlock";
		private static readonly string moneyKey = "money";
		private static readonly string resouceKey = "resouce";
		private static readonly string iconKey = "icon";
		private static readonly string paintcolorKey = "paintcolor";
		private static readonly string unLockItemKey = "unLockItem";
	
		public bool isunlock
		{
			get
			{
				return _isunlock;
			}
			set
			{
				// Writes to GDEDataManager only when the value differs, so assigning the current
				// value stores nothing; the other setters follow the same pattern.
				if(_isunlock != value)
				{
					_isunlock = value;
					GDEDataManager.SetBool( _key + "_" + isunlockKey, _isunlock);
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
				if(_money != value)
				{
					_money = value;
					GDEDataManager.SetInt( _key + "_" + moneyKey, _money);
				}
			}
		}
	
		public string resouce
		{
			get
			{
				return _resouce;
			}
			set
			{
				if(_resouce != value)
				{
					_resouce = value;
					GDEDataManager.SetString( _key + "_" + resouceKey, _resouce);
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
					_icon = value;
					GDEDataManager.SetString( _key + "_" + iconKey, _icon);
				}
			}
		}
	
		public Color paintcolor
		{
			get
			{
				return _paintcolor;
			}
			set
			{
				if(_paintcolor != value)
				{
					_paintcolor = value;
					GDEDataManager.SetColor( _key + "_" + paintcolorKey, _paintcolor);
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
					_unLockItem = value;
					GDEDataManager.SetCustom<GDEUnLockItemData>( _key + "_" + unLockItemKey, _unLockItem );
				}
			}
		}

		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
	
			// With a null dict the dictionary reads are skipped, so the fields' existing values
			// are what LoadFromSavedData passes to the getters.
			if(dict == null)
			{
				LoadFromSavedData(dataKey);
			}
			else
			{
	
				dict.TryGetBool(isunlockKey, out _isunlock);
				dict.TryGetInt(moneyKey, out _money);
				dict.TryGetString(resouceKey, out _resouce);
				dict.TryGetString(iconKey, out _icon);
				dict.TryGetColor(paintcolorKey, out _paintcolor);
				string unLockItemName;
				dict.TryGetString(unLockItemKey, out unLockItemName);
				// The string read above is a key into GDEDataManager.DataDictionary; the nested
				// object comes from there, not from this dict.
				GDEDataManager.DataDictionary.TryGetCustom(unLockItemName, out _unLockItem);
						
				// Runs after the dictionary reads so that each getter receives the just-read field
				// value along with its composite key, and the field then takes whatever the getter
				// returns.
				LoadFromSavedData(dataKey);
			}
		}

		/// <summary>
		/// Sets _key first because every composite key below is built from it, and each getter gets
		/// the field's current value as its second argument.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
	
			_isunlock = GDEDataManager.GetBool( _key + "_" + isunlockKey, _isunlock);
			_money = GDEDataManager.GetInt( _key + "_" + moneyKey, _money);
			_resouce = GDEDataManager.GetString( _key + "_" + resouceKey, _resouce);
			_icon = GDEDataManager.GetString( _key + "_" + iconKey, _icon);
			_paintcolor = GDEDataManager.GetColor( _key + "_" + paintcolorKey, _paintcolor);
			_unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>( _key + "_" + unLockItemKey, _unLockItem );
		}
	
		public void Reset_isunlock()
		{
			// After the reset call, the field is reread from the record's dictionary so the cached
			// value matches what GDEDataManager now holds.
			GDEDataManager.ResetToDefault(_key, isunlockKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(isunlockKey, out _isunlock);
		}
	
		public void Reset_money()
		{
			GDEDataManager.ResetToDefault(_key, moneyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(moneyKey, out _money);
		}
	
		public void Reset_resouce()
		{
			GDEDataManager.ResetToDefault(_key, resouceKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(resouceKey, out _resouce);
		}
	
		public void Reset_icon()
		{
			GDEDataManager.ResetToDefault(_key, iconKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(iconKey, out _icon);
		}
	
		public void Reset_paintcolor()
		{
			GDEDataManager.ResetToDefault(_key, paintcolorKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetColor(paintcolorKey, out _paintcolor);
		}
	
		public void Reset_unLockItem()
		{
			GDEDataManager.ResetToDefault(_key, unLockItemKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);

			// Resolves the nested object by name as LoadFromDict does, then assigns it through the
			// property setter, which calls SetCustom only when the value differs, and finally
			// resets the nested object's own fields too.
			string customKey;
			dict.TryGetString(unLockItemKey, out customKey);
			GDEDataManager.DataDictionary.TryGetCustom(customKey, out _unLockItem);
			unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>( _key + "_" + unLockItemKey, _unLockItem );
			unLockItem.ResetAll();
		}

		public void ResetAll()
		{
			// Resets all six field keys, then calls Reset_unLockItem, which resets unLockItemKey a
			// second time along with the nested object, and last reloads every field through
			// LoadFromDict from the record's current dictionary.
			GDEDataManager.ResetToDefault(_key, isunlockKey);
			GDEDataManager.ResetToDefault(_key, unLockItemKey);
			GDEDataManager.ResetToDefault(_key, moneyKey);
			GDEDataManager.ResetToDefault(_key, resouceKey);
			GDEDataManager.ResetToDefault(_key, iconKey);
			GDEDataManager.ResetToDefault(_key, paintcolorKey);

			Reset_unLockItem();

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}

	}
}
