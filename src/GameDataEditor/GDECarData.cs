/*
 * Holds one car record from the game-data store and saves each change back to it. LoadFromDict
 * fills the fields from the record's default dictionary, then LoadFromSavedData lays saved values
 * over them; saved values live under keys of the form record key, underscore, field name. Each
 * property setter writes to the store only when the value actually changes. The two lists are
 * saved only when Set_paint_list or Set_wheel_list is called. The Reset_ methods drop one saved
 * value and reread its default, and ResetAll does this for every field, resets the referenced
 * items too, then reloads the whole record.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

namespace GameDataEditor
{
	/// <summary>
	/// A bus. The key is the bus name, also its prefab name under Bus/; toshow names the garage
	/// preview under ShowBus/. A stat is its base value plus nowLevel (0 to 5) times its add value.
	/// </summary>
	[System.SerializableAttribute]
	public class GDECarData : IGDEData, 
	                           IGDEPropertyToshow, IGDEPropertyIsunlock, IGDEPropertyNowLevel, IGDEPropertySpeed, IGDEPropertySpeedAdd, IGDEPropertyHandl, IGDEPropertyHandlAdd, IGDEPropertyNowpaint, IGDEPropertyNowwheel, IGDEPropertyTemppaint, IGDEPropertyTempwheel, IGDEPropertyUnLockItem
	{

		/// <summary>
		/// Unity serializes these backing fields, but LoadFromDict and LoadFromSavedData assign
		/// them directly without writing to the store, so only the property setters save a change.
		/// </summary>
		[UnityEngine.SerializeField]
		private string _toshow;

		[UnityEngine.SerializeField]
		private bool _isunlock;

		[UnityEngine.SerializeField]
		private int _nowLevel;

		[UnityEngine.SerializeField]
		private float _speed;

		[UnityEngine.SerializeField]
		private float _speedAdd;

		[UnityEngine.SerializeField]
		private float _handl;

		[UnityEngine.SerializeField]
		private float _handlAdd;

		/// <summary>
		/// The paint and wheel fields hold referenced item records; in the default dictionary they
		/// appear as item keys and are resolved into objects on load.
		/// </summary>
		[UnityEngine.SerializeField]
		private GDEItemData _nowpaint;

		[UnityEngine.SerializeField]
		private GDEItemData _nowwheel;

		[UnityEngine.SerializeField]
		private GDEItemData _temppaint;

		[UnityEngine.SerializeField]
		private GDEItemData _tempwheel;

		/// <summary>
		/// The unlock-item record this car links to; Reset_unLockItem and ResetAll reset that
		/// item's own fields as well as the link.
		/// </summary>
		[UnityEngine.SerializeField]
		private GDEUnLockItemData _unLockItem;

		/// <summary>
		/// A public list with no setter: edits in place are saved by Set_paint_list.
		/// </summary>
		public List<GDEItemData> paint_list;

		/// <summary>
		/// A public list with no setter: edits in place are saved by Set_wheel_list.
		/// </summary>
		public List<GDEItemData> wheel_list;

		/// <summary>
		/// A record built without a key stores under names that start with a bare underscore, for
		/// example _speed, until a load method sets _key.
		/// </summary>
		public GDECarData()
		{
			_key = string.Empty;
		}
	
		/// <summary>
		/// Setters can save as soon as the key is set here, but the fields keep their type defaults
		/// until LoadFromDict or LoadFromSavedData runs.
		/// </summary>
		public GDECarData(string key)
		{
			_key = key;
		}
	
		/// <summary>
		/// These names form the second half of every stored key and are also looked up in the
		/// default dictionaries, so renaming one leaves values saved under the old name unread.
		/// </summary>
		private static readonly string toshowKey = "toshow";
		private static readonly string isunlockKey = "isunlock";
		private static readonly string nowLevelKey = "nowLevel";
		private static readonly string speedKey = "speed";
		private static readonly string speedAddKey = "speedAdd";
		private static readonly string handlKey = "handl";
		private static readonly string handlAddKey = "handlAdd";
		private static readonly string nowpaintKey = "nowpaint";
		private static readonly string nowwheelKey = "nowwheel";
		private static readonly string temppaintKey = "temppaint";
		private static readonly string tempwheelKey = "tempwheel";
		private static readonly string unLockItemKey = "unLockItem";
		private static readonly string paint_listKey = "paint_list";
		private static readonly string wheel_listKey = "wheel_list";
	
		/// <summary>
		/// Saved as record key + "_toshow": for a record keyed bus01, setting a new value writes
		/// bus01_toshow, and assigning the same value again writes nothing.
		/// </summary>
		public string toshow
		{
			get
			{
				return _toshow;
			}
			set
			{
				if(_toshow != value)
				{
					_toshow = value;
					GDEDataManager.SetString( _key + "_" + toshowKey, _toshow);
				}
			}
		}
	
		public bool isunlock
		{
			get
			{
				return _isunlock;
			}
			set
			{
				if(_isunlock != value)
				{
					_isunlock = value;
					GDEDataManager.SetBool( _key + "_" + isunlockKey, _isunlock);
				}
			}
		}
	
		/// <summary>
		/// The change is written at once with SetInt; no range is checked here, so any int is
		/// stored as given.
		/// </summary>
		public int nowLevel
		{
			get
			{
				return _nowLevel;
			}
			set
			{
				if(_nowLevel != value)
				{
					_nowLevel = value;
					GDEDataManager.SetInt( _key + "_" + nowLevelKey, _nowLevel);
				}
			}
		}
	
		/// <summary>
		/// Float setters compare with !=, so only an exact change triggers a write: 1.0 to 1.0 is
		/// skipped, 1.0 to 1.0001 is saved.
		/// </summary>
		public float speed
		{
			get
			{
				return _speed;
			}
			set
			{
				if(_speed != value)
				{
					_speed = value;
					GDEDataManager.SetFloat( _key + "_" + speedKey, _speed);
				}
			}
		}
	
		public float speedAdd
		{
			get
			{
				return _speedAdd;
			}
			set
			{
				if(_speedAdd != value)
				{
					_speedAdd = value;
					GDEDataManager.SetFloat( _key + "_" + speedAddKey, _speedAdd);
				}
			}
		}
	
		public float handl
		{
			get
			{
				return _handl;
			}
			set
			{
				if(_handl != value)
				{
					_handl = value;
					GDEDataManager.SetFloat( _key + "_" + handlKey, _handl);
				}
			}
		}
	
		public float handlAdd
		{
			get
			{
				return _handlAdd;
			}
			set
			{
				if(_handlAdd != value)
				{
					_handlAdd = value;
					GDEDataManager.SetFloat( _key + "_" + handlAddKey, _handlAdd);
				}
			}
		}
	
		/// <summary>
		/// Assigning stores the item through SetCustom under record key + "_nowpaint"; the != check
		/// means assigning the same instance again writes nothing.
		/// </summary>
		public GDEItemData nowpaint
		{
			get
			{
				return _nowpaint;
			}
			set
			{
				if(_nowpaint != value)
				{
					_nowpaint = value;
					GDEDataManager.SetCustom<GDEItemData>( _key + "_" + nowpaintKey, _nowpaint );
				}
			}
		}
	
		public GDEItemData nowwheel
		{
			get
			{
				return _nowwheel;
			}
			set
			{
				if(_nowwheel != value)
				{
					_nowwheel = value;
					GDEDataManager.SetCustom<GDEItemData>( _key + "_" + nowwheelKey, _nowwheel );
				}
			}
		}
	
		public GDEItemData temppaint
		{
			get
			{
				return _temppaint;
			}
			set
			{
				if(_temppaint != value)
				{
					_temppaint = value;
					GDEDataManager.SetCustom<GDEItemData>( _key + "_" + temppaintKey, _temppaint );
				}
			}
		}
	
		public GDEItemData tempwheel
		{
			get
			{
				return _tempwheel;
			}
			set
			{
				if(_tempwheel != value)
				{
					_tempwheel = value;
					GDEDataManager.SetCustom<GDEItemData>( _key + "_" + tempwheelKey, _tempwheel );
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
	
		/// <summary>
		/// Writes the whole current list in one call, so every addition and removal made since the
		/// last load or save is stored together.
		/// </summary>
		public void Set_paint_list()
		{
			GDEDataManager.SetCustomList(_key + "_" + paint_listKey, paint_list);
		}
	
		public void Set_wheel_list()
		{
			GDEDataManager.SetCustomList(_key + "_" + wheel_listKey, wheel_list);
		}
	
		/// <summary>
		/// The key is set first because both branches, and any later setter, build stored names
		/// from it. A null dictionary means there are no defaults to read, so only saved values are
		/// laid over the current fields.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
	
			if(dict == null)
			{
				LoadFromSavedData(dataKey);
			}
			else
			{

				dict.TryGetString(toshowKey, out _toshow);
				dict.TryGetBool(isunlockKey, out _isunlock);
				dict.TryGetInt(nowLevelKey, out _nowLevel);
				dict.TryGetFloat(speedKey, out _speed);
				dict.TryGetFloat(speedAddKey, out _speedAdd);
				dict.TryGetFloat(handlKey, out _handl);
				dict.TryGetFloat(handlAddKey, out _handlAdd);
				// A referenced item is stored by its key name; the name is looked up in
				// GDEDataManager.DataDictionary to get the item object before saved data can
				// replace it.
				string nowpaintName;
				dict.TryGetString(nowpaintKey, out nowpaintName);
				GDEDataManager.DataDictionary.TryGetCustom(nowpaintName, out _nowpaint);
				string nowwheelName;
				dict.TryGetString(nowwheelKey, out nowwheelName);
				GDEDataManager.DataDictionary.TryGetCustom(nowwheelName, out _nowwheel);
				string temppaintName;
				dict.TryGetString(temppaintKey, out temppaintName);
				GDEDataManager.DataDictionary.TryGetCustom(temppaintName, out _temppaint);
				string tempwheelName;
				dict.TryGetString(tempwheelKey, out tempwheelName);
				GDEDataManager.DataDictionary.TryGetCustom(tempwheelName, out _tempwheel);
				string unLockItemName;
				dict.TryGetString(unLockItemKey, out unLockItemName);
				GDEDataManager.DataDictionary.TryGetCustom(unLockItemName, out _unLockItem);
				// The lists are read through TryGetCustomList as whole item lists, not resolved
				// name by name through DataDictionary like the single references above.
				dict.TryGetCustomList(paint_listKey, out paint_list);
				dict.TryGetCustomList(wheel_listKey, out wheel_list);
				// Saved values override the defaults read above.
				LoadFromSavedData(dataKey);
			}
		}

		/// <summary>
		/// Each getter is passed the current field as its fallback, so a field with nothing saved
		/// keeps what LoadFromDict gave it. Called alone, this method lays saved values over
		/// whatever the fields already hold.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
	
			_toshow = GDEDataManager.GetString( _key + "_" + toshowKey, _toshow);
			_isunlock = GDEDataManager.GetBool( _key + "_" + isunlockKey, _isunlock);
			_nowLevel = GDEDataManager.GetInt( _key + "_" + nowLevelKey, _nowLevel);
			_speed = GDEDataManager.GetFloat( _key + "_" + speedKey, _speed);
			_speedAdd = GDEDataManager.GetFloat( _key + "_" + speedAddKey, _speedAdd);
			_handl = GDEDataManager.GetFloat( _key + "_" + handlKey, _handl);
			_handlAdd = GDEDataManager.GetFloat( _key + "_" + handlAddKey, _handlAdd);
			_nowpaint = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + nowpaintKey, _nowpaint );
			_nowwheel = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + nowwheelKey, _nowwheel );
			_temppaint = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + temppaintKey, _temppaint );
			_tempwheel = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + tempwheelKey, _tempwheel );
			_unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>( _key + "_" + unLockItemKey, _unLockItem );
			paint_list = GDEDataManager.GetCustomList<GDEItemData>( _key + "_" + paint_listKey, paint_list );
			wheel_list = GDEDataManager.GetCustomList<GDEItemData>( _key + "_" + wheel_listKey, wheel_list );
		}
	
		/// <summary>
		/// Clears the saved toshow value, then rereads the record's default dictionary straight
		/// into the field; the setter is bypassed, so nothing new is written.
		/// </summary>
		public void Reset_toshow()
		{
			GDEDataManager.ResetToDefault(_key, toshowKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(toshowKey, out _toshow);
		}
	
		public void Reset_isunlock()
		{
			GDEDataManager.ResetToDefault(_key, isunlockKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(isunlockKey, out _isunlock);
		}
	
		public void Reset_nowLevel()
		{
			GDEDataManager.ResetToDefault(_key, nowLevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(nowLevelKey, out _nowLevel);
		}
	
		public void Reset_speed()
		{
			GDEDataManager.ResetToDefault(_key, speedKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(speedKey, out _speed);
		}
	
		public void Reset_speedAdd()
		{
			GDEDataManager.ResetToDefault(_key, speedAddKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(speedAddKey, out _speedAdd);
		}
	
		public void Reset_handl()
		{
			GDEDataManager.ResetToDefault(_key, handlKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(handlKey, out _handl);
		}
	
		public void Reset_handlAdd()
		{
			GDEDataManager.ResetToDefault(_key, handlAddKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(handlAddKey, out _handlAdd);
		}
	
		/// <summary>
		/// The reference is resolved by name from the defaults, then any saved reference is read
		/// over it and assigned through the setter, which writes it back if it differs. Last, the
		/// referenced item itself is reset.
		/// </summary>
		public void Reset_nowpaint()
		{
			GDEDataManager.ResetToDefault(_key, nowpaintKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);

			string customKey;
			dict.TryGetString(nowpaintKey, out customKey);
			GDEDataManager.DataDictionary.TryGetCustom(customKey, out _nowpaint);
			nowpaint = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + nowpaintKey, _nowpaint );
			nowpaint.ResetAll();
		}
	
		public void Reset_nowwheel()
		{
			GDEDataManager.ResetToDefault(_key, nowwheelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);

			string customKey;
			dict.TryGetString(nowwheelKey, out customKey);
			GDEDataManager.DataDictionary.TryGetCustom(customKey, out _nowwheel);
			nowwheel = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + nowwheelKey, _nowwheel );
			nowwheel.ResetAll();
		}
	
		public void Reset_temppaint()
		{
			GDEDataManager.ResetToDefault(_key, temppaintKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);

			string customKey;
			dict.TryGetString(temppaintKey, out customKey);
			GDEDataManager.DataDictionary.TryGetCustom(customKey, out _temppaint);
			temppaint = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + temppaintKey, _temppaint );
			temppaint.ResetAll();
		}
	
		public void Reset_tempwheel()
		{
			GDEDataManager.ResetToDefault(_key, tempwheelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);

			string customKey;
			dict.TryGetString(tempwheelKey, out customKey);
			GDEDataManager.DataDictionary.TryGetCustom(customKey, out _tempwheel);
			tempwheel = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + tempwheelKey, _tempwheel );
			tempwheel.ResetAll();
		}
	
		/// <summary>
		/// Resets both the link and every field of the linked unlock item, so that item's saved
		/// state returns to its defaults too.
		/// </summary>
		public void Reset_unLockItem()
		{
			GDEDataManager.ResetToDefault(_key, unLockItemKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);

			string customKey;
			dict.TryGetString(unLockItemKey, out customKey);
			GDEDataManager.DataDictionary.TryGetCustom(customKey, out _unLockItem);
			unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>( _key + "_" + unLockItemKey, _unLockItem );
			unLockItem.ResetAll();
		}
	
		/// <summary>
		/// After the list is reread, ResetAll runs on each element, so every paint item in it is
		/// returned to its defaults as well.
		/// </summary>
		public void Reset_paint_list()
		{
			GDEDataManager.ResetToDefault(_key, paint_listKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(paint_listKey, out paint_list);
			paint_list = GDEDataManager.GetCustomList<GDEItemData>( _key + "_" + paint_listKey, paint_list );
			paint_list.ForEach(x => x.ResetAll());
		}
	
		public void Reset_wheel_list()
		{
			GDEDataManager.ResetToDefault(_key, wheel_listKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(wheel_listKey, out wheel_list);
			wheel_list = GDEDataManager.GetCustomList<GDEItemData>( _key + "_" + wheel_listKey, wheel_list );
			wheel_list.ForEach(x => x.ResetAll());
		}
	
		/// <summary>
		/// First clears every saved key, then runs the Reset_ methods for the references and lists
		/// so their items are reset in turn; the closing LoadFromDict rebuilds all fields.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, toshowKey);
			GDEDataManager.ResetToDefault(_key, isunlockKey);
			GDEDataManager.ResetToDefault(_key, nowLevelKey);
			GDEDataManager.ResetToDefault(_key, speedKey);
			GDEDataManager.ResetToDefault(_key, speedAddKey);
			GDEDataManager.ResetToDefault(_key, handlKey);
			GDEDataManager.ResetToDefault(_key, handlAddKey);
			GDEDataManager.ResetToDefault(_key, nowpaintKey);
			GDEDataManager.ResetToDefault(_key, nowwheelKey);
			GDEDataManager.ResetToDefault(_key, temppaintKey);
			GDEDataManager.ResetToDefault(_key, tempwheelKey);
			GDEDataManager.ResetToDefault(_key, unLockItemKey);
			GDEDataManager.ResetToDefault(_key, paint_listKey);
			GDEDataManager.ResetToDefault(_key, wheel_listKey);

			Reset_nowpaint();
			Reset_nowwheel();
			Reset_temppaint();
			Reset_tempwheel();
			Reset_unLockItem();
			Reset_paint_list();
			Reset_wheel_list();

			// The dictionary from Get supplies the defaults, and LoadFromDict then lays over them
			// any value still saved, including references the Reset_ calls above may have written
			// back.
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}

	}
}
