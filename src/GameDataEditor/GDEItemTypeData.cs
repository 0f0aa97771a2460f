/*
 * Holds a record with a single TypeName string and passes changes to GDEDataManager under the key
 * record key + "_TypeName". LoadFromDict reads TypeName from the definition dictionary, skipping
 * that read when the dictionary is null, and then LoadFromSavedData passes the value with the
 * composite key to GDEDataManager.GetString and keeps the result. Reset_TypeName and ResetAll call
 * ResetToDefault and then reread from the dictionary GDEDataManager.Get returns.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

namespace GameDataEditor
{
	[System.SerializableAttribute]
	public class GDEItemTypeData : IGDEData, 
	                           IGDEPropertyTypeName
	{

		[UnityEngine.SerializeField]
		private string _TypeName;

		public GDEItemTypeData()
		{
			_key = string.Empty;
		}
	
		public GDEItemTypeData(string key)
		{
			_key = key;
		}
	
		private static readonly string TypeNameKey = "TypeName";
	
		public string TypeName
		{
			get
			{
				return _TypeName;
			}
			set
			{
				// Stores only on change; assigning the same name does not call SetString.
				if(_TypeName != value)
				{
					_TypeName = value;
					GDEDataManager.SetString( _key + "_" + TypeNameKey, _TypeName);
				}
			}
		}

		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
	
			if(dict == null)
			{
				LoadFromSavedData(dataKey);
			}
			else
			{
	
				dict.TryGetString(TypeNameKey, out _TypeName);

						
				// Called after the dictionary read so GetString receives the just-read name with
				// the composite key.
				LoadFromSavedData(dataKey);
			}
		}

		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
	
			_TypeName = GDEDataManager.GetString( _key + "_" + TypeNameKey, _TypeName);
		}
	
		public void Reset_TypeName()
		{
			GDEDataManager.ResetToDefault(_key, TypeNameKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(TypeNameKey, out _TypeName);
		}

		public void ResetAll()
		{
			// With only one field, this differs from Reset_TypeName by reloading through
			// LoadFromDict, which also reapplies saved data.
			GDEDataManager.ResetToDefault(_key, TypeNameKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}

	}
}
