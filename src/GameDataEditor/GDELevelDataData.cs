/*
 * Holds one level record from the game-data store. LoadFromDict reads the record's default
 * dictionary, and LoadFromSavedData lays over it the values saved under record key + "_" + field
 * name. Setters save only real changes, and levelRewardItems is saved only by
 * Set_levelRewardItems. The flags, stars and money are independent values: setting nowStars, for
 * example, changes no completion or mission flag.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

namespace GameDataEditor
{
	/// <summary>
	/// One level. Time is the full time bar; the clock counts up, so the star limits go from g1st
	/// (loosest) to g3st (tightest). levelRewardItems are handed out once the level is completed.
	/// </summary>
	[System.SerializableAttribute]
	public class GDELevelDataData : IGDEData, 
	                           IGDEPropertyTime, IGDEPropertyG1st, IGDEPropertyG2st, IGDEPropertyG3st, IGDEPropertyIsunlock, IGDEPropertyIsLevelCompleted, IGDEPropertyMission1Completed, IGDEPropertyMission2Completed, IGDEPropertyMission3Completed, IGDEPropertyHadRewarded, IGDEPropertyNowStars, IGDEPropertyMoney, IGDEPropertyExmoney
	{

		/// <summary>
		/// Unity serializes these fields, but only the property setters write them to the store;
		/// the load methods assign them directly.
		/// </summary>
		[UnityEngine.SerializeField]
		private float _Time;

		[UnityEngine.SerializeField]
		private float _g1st;

		[UnityEngine.SerializeField]
		private float _g2st;

		[UnityEngine.SerializeField]
		private float _g3st;

		[UnityEngine.SerializeField]
		private bool _isunlock;

		[UnityEngine.SerializeField]
		private bool _isLevelCompleted;

		[UnityEngine.SerializeField]
		private bool _mission1Completed;

		[UnityEngine.SerializeField]
		private bool _mission2Completed;

		[UnityEngine.SerializeField]
		private bool _mission3Completed;

		[UnityEngine.SerializeField]
		private bool _hadRewarded;

		[UnityEngine.SerializeField]
		private int _nowStars;

		[UnityEngine.SerializeField]
		private int _money;

		[UnityEngine.SerializeField]
		private int _exmoney;

		/// <summary>
		/// A public list with no setter: edits in place are saved by Set_levelRewardItems.
		/// </summary>
		public List<GDEUnLockItemData> levelRewardItems;

		/// <summary>
		/// With no key, stored names begin with a bare underscore, such as _Time, until a load
		/// method sets _key.
		/// </summary>
		public GDELevelDataData()
		{
			_key = string.Empty;
		}
	
		/// <summary>
		/// Fields keep their type defaults, 0 and false, until a load method runs.
		/// </summary>
		public GDELevelDataData(string key)
		{
			_key = key;
		}
	
		/// <summary>
		/// These strings are the second half of each stored key and the names looked up in the
		/// default dictionary; changing one hides values already saved under it.
		/// </summary>
		private static readonly string TimeKey = "Time";
		private static readonly string g1stKey = "g1st";
		private static readonly string g2stKey = "g2st";
		private static readonly string g3stKey = "g3st";
		private static readonly string isunlockKey = "isunlock";
		private static readonly string isLevelCompletedKey = "isLevelCompleted";
		private static readonly string mission1CompletedKey = "mission1Completed";
		private static readonly string mission2CompletedKey = "mission2Completed";
		private static readonly string mission3CompletedKey = "mission3Completed";
		private static readonly string hadRewardedKey = "hadRewarded";
		private static readonly string nowStarsKey = "nowStars";
		private static readonly string moneyKey = "money";
		private static readonly string exmoneyKey = "exmoney";
		private static readonly string levelRewardItemsKey = "levelRewardItems";
	
		/// <summary>
		/// Setting Time on a record keyed level_1 writes level_1_Time with SetFloat; setting it to
		/// its current value writes nothing.
		/// </summary>
		public float Time
		{
			get
			{
				return _Time;
			}
			set
			{
				if(_Time != value)
				{
					_Time = value;
					GDEDataManager.SetFloat( _key + "_" + TimeKey, _Time);
				}
			}
		}
	
		/// <summary>
		/// Each limit is stored and read on its own; nothing here checks their order against each
		/// other or against Time.
		/// </summary>
		public float g1st
		{
			get
			{
				return _g1st;
			}
			set
			{
				if(_g1st != value)
				{
					_g1st = value;
					GDEDataManager.SetFloat( _key + "_" + g1stKey, _g1st);
				}
			}
		}
	
		public float g2st
		{
			get
			{
				return _g2st;
			}
			set
			{
				if(_g2st != value)
				{
					_g2st = value;
					GDEDataManager.SetFloat( _key + "_" + g2stKey, _g2st);
				}
			}
		}
	
		public float g3st
		{
			get
			{
				return _g3st;
			}
			set
			{
				if(_g3st != value)
				{
					_g3st = value;
					GDEDataManager.SetFloat( _key + "_" + g3stKey, _g3st);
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
		/// Completion and the three mission flags are separate keys; setting all three missions
		/// done does not set this flag.
		/// </summary>
		public bool isLevelCompleted
		{
			get
			{
				return _isLevelCompleted;
			}
			set
			{
				if(_isLevelCompleted != value)
				{
					_isLevelCompleted = value;
					GDEDataManager.SetBool( _key + "_" + isLevelCompletedKey, _isLevelCompleted);
				}
			}
		}
	
		public bool mission1Completed
		{
			get
			{
				return _mission1Completed;
			}
			set
			{
				if(_mission1Completed != value)
				{
					_mission1Completed = value;
					GDEDataManager.SetBool( _key + "_" + mission1CompletedKey, _mission1Completed);
				}
			}
		}
	
		public bool mission2Completed
		{
			get
			{
				return _mission2Completed;
			}
			set
			{
				if(_mission2Completed != value)
				{
					_mission2Completed = value;
					GDEDataManager.SetBool( _key + "_" + mission2CompletedKey, _mission2Completed);
				}
			}
		}
	
		public bool mission3Completed
		{
			get
			{
				return _mission3Completed;
			}
			set
			{
				if(_mission3Completed != value)
				{
					_mission3Completed = value;
					GDEDataManager.SetBool( _key + "_" + mission3CompletedKey, _mission3Completed);
				}
			}
		}
	
		/// <summary>
		/// Like the other flags, this only stores what it is given; setting it from true to true
		/// skips the write.
		/// </summary>
		public bool hadRewarded
		{
			get
			{
				return _hadRewarded;
			}
			set
			{
				if(_hadRewarded != value)
				{
					_hadRewarded = value;
					GDEDataManager.SetBool( _key + "_" + hadRewardedKey, _hadRewarded);
				}
			}
		}
	
		/// <summary>
		/// No range check: any int, negative included, is saved as given.
		/// </summary>
		public int nowStars
		{
			get
			{
				return _nowStars;
			}
			set
			{
				if(_nowStars != value)
				{
					_nowStars = value;
					GDEDataManager.SetInt( _key + "_" + nowStarsKey, _nowStars);
				}
			}
		}
	
		/// <summary>
		/// money and exmoney are separate ints, each saved under its own key, so changing one
		/// leaves the other untouched.
		/// </summary>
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
	
		public int exmoney
		{
			get
			{
				return _exmoney;
			}
			set
			{
				if(_exmoney != value)
				{
					_exmoney = value;
					GDEDataManager.SetInt( _key + "_" + exmoneyKey, _exmoney);
				}
			}
		}
	
		/// <summary>
		/// Writes the whole list in one call; items added or removed in place stay unsaved until
		/// this runs.
		/// </summary>
		public void Set_levelRewardItems()
		{
			GDEDataManager.SetCustomList(_key + "_" + levelRewardItemsKey, levelRewardItems);
		}
	
		/// <summary>
		/// The key is set first since both branches and later setters build stored names from it;
		/// with a null dictionary only saved values are read over the current fields.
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

				dict.TryGetFloat(TimeKey, out _Time);
				dict.TryGetFloat(g1stKey, out _g1st);
				dict.TryGetFloat(g2stKey, out _g2st);
				dict.TryGetFloat(g3stKey, out _g3st);
				dict.TryGetBool(isunlockKey, out _isunlock);
				dict.TryGetBool(isLevelCompletedKey, out _isLevelCompleted);
				dict.TryGetBool(mission1CompletedKey, out _mission1Completed);
				dict.TryGetBool(mission2CompletedKey, out _mission2Completed);
				dict.TryGetBool(mission3CompletedKey, out _mission3Completed);
				dict.TryGetBool(hadRewardedKey, out _hadRewarded);
				dict.TryGetInt(nowStarsKey, out _nowStars);
				dict.TryGetInt(moneyKey, out _money);
				dict.TryGetInt(exmoneyKey, out _exmoney);
				// The reward list is read from the defaults like the scalars, then replaced by a
				// saved list if one exists.
				dict.TryGetCustomList(levelRewardItemsKey, out levelRewardItems);
				// Saved values override the defaults read above.
				LoadFromSavedData(dataKey);
			}
		}

		/// <summary>
		/// Passes each current field as the fallback, so a field with no saved value keeps what it
		/// had; after LoadFromDict, that is the default.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
	
			_Time = GDEDataManager.GetFloat( _key + "_" + TimeKey, _Time);
			_g1st = GDEDataManager.GetFloat( _key + "_" + g1stKey, _g1st);
			_g2st = GDEDataManager.GetFloat( _key + "_" + g2stKey, _g2st);
			_g3st = GDEDataManager.GetFloat( _key + "_" + g3stKey, _g3st);
			_isunlock = GDEDataManager.GetBool( _key + "_" + isunlockKey, _isunlock);
			_isLevelCompleted = GDEDataManager.GetBool( _key + "_" + isLevelCompletedKey, _isLevelCompleted);
			_mission1Completed = GDEDataManager.GetBool( _key + "_" + mission1CompletedKey, _mission1Completed);
			_mission2Completed = GDEDataManager.GetBool( _key + "_" + mission2CompletedKey, _mission2Completed);
			_mission3Completed = GDEDataManager.GetBool( _key + "_" + mission3CompletedKey, _mission3Completed);
			_hadRewarded = GDEDataManager.GetBool( _key + "_" + hadRewardedKey, _hadRewarded);
			_nowStars = GDEDataManager.GetInt( _key + "_" + nowStarsKey, _nowStars);
			_money = GDEDataManager.GetInt( _key + "_" + moneyKey, _money);
			_exmoney = GDEDataManager.GetInt( _key + "_" + exmoneyKey, _exmoney);
			levelRewardItems = GDEDataManager.GetCustomList<GDEUnLockItemData>( _key + "_" + levelRewardItemsKey, levelRewardItems );
		}
	
		/// <summary>
		/// Drops the saved Time and rereads the default from the record's dictionary straight into
		/// the field, without a write.
		/// </summary>
		public void Reset_Time()
		{
			GDEDataManager.ResetToDefault(_key, TimeKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(TimeKey, out _Time);
		}
	
		public void Reset_g1st()
		{
			GDEDataManager.ResetToDefault(_key, g1stKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(g1stKey, out _g1st);
		}
	
		public void Reset_g2st()
		{
			GDEDataManager.ResetToDefault(_key, g2stKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(g2stKey, out _g2st);
		}
	
		public void Reset_g3st()
		{
			GDEDataManager.ResetToDefault(_key, g3stKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(g3stKey, out _g3st);
		}
	
		/// <summary>
		/// Restores the default unlock state, so a level unlocked in play reverts to locked if its
		/// default is false.
		/// </summary>
		public void Reset_isunlock()
		{
			GDEDataManager.ResetToDefault(_key, isunlockKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(isunlockKey, out _isunlock);
		}
	
		public void Reset_isLevelCompleted()
		{
			GDEDataManager.ResetToDefault(_key, isLevelCompletedKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(isLevelCompletedKey, out _isLevelCompleted);
		}
	
		public void Reset_mission1Completed()
		{
			GDEDataManager.ResetToDefault(_key, mission1CompletedKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(mission1CompletedKey, out _mission1Completed);
		}
	
		public void Reset_mission2Completed()
		{
			GDEDataManager.ResetToDefault(_key, mission2CompletedKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(mission2CompletedKey, out _mission2Completed);
		}
	
		public void Reset_mission3Completed()
		{
			GDEDataManager.ResetToDefault(_key, mission3CompletedKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(mission3CompletedKey, out _mission3Completed);
		}
	
		/// <summary>
		/// Once the saved hadRewarded is dropped, the field takes the dictionary default.
		/// </summary>
		public void Reset_hadRewarded()
		{
			GDEDataManager.ResetToDefault(_key, hadRewardedKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(hadRewardedKey, out _hadRewarded);
		}
	
		/// <summary>
		/// Resetting stars alone leaves the completion and mission flags as they are.
		/// </summary>
		public void Reset_nowStars()
		{
			GDEDataManager.ResetToDefault(_key, nowStarsKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(nowStarsKey, out _nowStars);
		}
	
		public void Reset_money()
		{
			GDEDataManager.ResetToDefault(_key, moneyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(moneyKey, out _money);
		}
	
		public void Reset_exmoney()
		{
			GDEDataManager.ResetToDefault(_key, exmoneyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(exmoneyKey, out _exmoney);
		}
	
		/// <summary>
		/// Besides rereading the list, this calls ResetAll on each reward item, so their saved
		/// state also returns to defaults.
		/// </summary>
		public void Reset_levelRewardItems()
		{
			GDEDataManager.ResetToDefault(_key, levelRewardItemsKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// The default list is read first and any saved list is laid over it, so saved rewards
			// take precedence.
			dict.TryGetCustomList(levelRewardItemsKey, out levelRewardItems);
			levelRewardItems = GDEDataManager.GetCustomList<GDEUnLockItemData>( _key + "_" + levelRewardItemsKey, levelRewardItems );
			levelRewardItems.ForEach(x => x.ResetAll());
		}
	
		/// <summary>
		/// Clears every saved key, resets the reward items through Reset_levelRewardItems, then
		/// rebuilds all fields. The other fields are plain values, so only the rewards need
		/// resetting item by item.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, TimeKey);
			GDEDataManager.ResetToDefault(_key, g1stKey);
			GDEDataManager.ResetToDefault(_key, g2stKey);
			GDEDataManager.ResetToDefault(_key, g3stKey);
			GDEDataManager.ResetToDefault(_key, isunlockKey);
			GDEDataManager.ResetToDefault(_key, isLevelCompletedKey);
			GDEDataManager.ResetToDefault(_key, mission1CompletedKey);
			GDEDataManager.ResetToDefault(_key, mission2CompletedKey);
			GDEDataManager.ResetToDefault(_key, mission3CompletedKey);
			GDEDataManager.ResetToDefault(_key, hadRewardedKey);
			GDEDataManager.ResetToDefault(_key, nowStarsKey);
			GDEDataManager.ResetToDefault(_key, moneyKey);
			GDEDataManager.ResetToDefault(_key, exmoneyKey);
			GDEDataManager.ResetToDefault(_key, levelRewardItemsKey);

			Reset_levelRewardItems();

			// LoadFromDict runs LoadFromSavedData again, which now finds the cleared keys empty
			// and keeps the defaults just read.
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}

	}
}
