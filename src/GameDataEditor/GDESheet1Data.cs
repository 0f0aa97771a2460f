/*
 * Holds one keyed record of six values (a flag, an integer and four floats) and copies each change
 * into GDEDataManager under a key built from the record key and the field name. LoadFromDict
 * copies values from a supplied dictionary and then hands them to LoadFromSavedData as fallbacks
 * for the saved reads. After that, each setter writes its own value back as soon as it changes.
 * The Reset methods call ResetToDefault and then re-read the field from this record's dictionary.
 * Every read and write uses the shared _key, so a constructor or a load must set it before any
 * setter runs.
 */
using UnityEngine;

namespace GameDataEditor
{
    public class GDESheet1Data : IGDEData 
    {
        /// <summary>
        /// Backing fields change only through the setters, the two load methods and the Reset
        /// methods; the setters are the only path that also writes to GDEDataManager.
        /// </summary>
        private bool _isunlcok;
        private int _hp;
        private float _Time;
        private float _g3st;
        private float _g2st;
        private float _g1st;
        /// <summary>
        /// Leaves the key empty, so a setter called before any load writes to a key such as "_hp",
        /// with nothing in front of the underscore.
        /// </summary>
        public GDESheet1Data()
		{
			_key = string.Empty;
		}
		public GDESheet1Data(string key)
		{
			_key = key;
		}
		/// <summary>
		/// Each name is the lookup key in the supplied dictionary and also the suffix of the saved
		/// key: for a record keyed "Stage1", hp is saved under "Stage1_hp".
		/// </summary>
		private static string isunlcokKey = "isunlcok";
		private static string hpKey = "hp";
		private static string TimeKey = "Time";
		private static string g3stKey = "g3st";
		private static string g2stKey = "g2st";
		private static string g1stKey = "g1st";
		
        public bool isunlcok
		{
		    get
		    {
				return _isunlcok;
		    }
		    set
		    {
				// Writes only on a real change, so assigning the current value makes no storage
				// call.
				if(_isunlcok != value)
				{
					_isunlcok = value;
					GDEDataManager.SetBool(_key+"_"+isunlcokKey,_isunlcok);
				}
		    }
		}
        public int hp
		{
		    get
		    {
				return _hp;
		    }
		    set
		    {
				if(_hp != value)
				{
					_hp = value;
					GDEDataManager.SetInt(_key+"_"+hpKey,_hp);
				}
		    }
		}
        public float Time
		{
		    get
		    {
				return _Time;
		    }
		    set
		    {
				// For floats, != is true when either side is NaN, so assigning NaN writes on every
				// call.
				if(_Time != value)
				{
					_Time = value;
					GDEDataManager.SetFloat(_key+"_"+TimeKey,_Time);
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
					GDEDataManager.SetFloat(_key+"_"+g3stKey,_g3st);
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
					GDEDataManager.SetFloat(_key+"_"+g2stKey,_g2st);
				}
		    }
		}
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
					GDEDataManager.SetFloat(_key+"_"+g1stKey,_g1st);
				}
		    }
		}
        public override void LoadFromDict(string dataKey, System.Collections.Generic.Dictionary<string, object> dict)
        {
            _key = dataKey;
            // With no dictionary there is nothing to copy, and the current field values become the
            // fallbacks for the saved reads.
            if (dict == null)
                LoadFromSavedData(dataKey);
            else
            {
                dict.TryGetBool(isunlcokKey, out _isunlcok);
                dict.TryGetInt(hpKey, out _hp);
                dict.TryGetFloat(TimeKey, out _Time);
                dict.TryGetFloat(g3stKey, out _g3st);
                dict.TryGetFloat(g2stKey, out _g2st);
                dict.TryGetFloat(g1stKey, out _g1st);
                // Runs after the dictionary reads so that the dictionary values are passed as the
                // fallback arguments of the saved reads.
                LoadFromSavedData(dataKey);
            }
        }
        public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
	        // Each read passes the field's current value as its fallback argument and stores the
	        // result back in the field.
	        _isunlcok = GDEDataManager.GetBool(_key+"_"+isunlcokKey,_isunlcok);
	        _hp = GDEDataManager.GetInt(_key+"_"+hpKey,_hp);
	        _Time = GDEDataManager.GetFloat(_key+"_"+TimeKey,_Time);
	        _g3st = GDEDataManager.GetFloat(_key+"_"+g3stKey,_g3st);
	        _g2st = GDEDataManager.GetFloat(_key+"_"+g2stKey,_g2st);
	        _g1st = GDEDataManager.GetFloat(_key+"_"+g1stKey,_g1st);
		}

        public void Reset_isunlcok()
        {
            // Calls ResetToDefault first, then fetches this record's dictionary and copies the
            // field from it, so the in-memory value follows the reset entry rather than the old
            // one.
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(isunlcokKey, out _isunlcok);
        }
        public void Reset_hp()
        {
            GDEDataManager.ResetToDefault(_key, hpKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(hpKey, out _hp);
        }
        public void Reset_Time()
        {
            GDEDataManager.ResetToDefault(_key, TimeKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(TimeKey, out _Time);
        }
        public void Reset_g3st()
        {
            GDEDataManager.ResetToDefault(_key, g3stKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(g3stKey, out _g3st);
        }
        public void Reset_g2st()
        {
            GDEDataManager.ResetToDefault(_key, g2stKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(g2stKey, out _g2st);
        }
        public void Reset_g1st()
        {
            GDEDataManager.ResetToDefault(_key, g1stKey);
            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(g1stKey, out _g1st);
        }

        public void ResetAll()
        {
            // Calls ResetToDefault for all six keys, then reloads every field through
            // LoadFromDict, which also runs LoadFromSavedData.
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            GDEDataManager.ResetToDefault(_key, TimeKey);
            GDEDataManager.ResetToDefault(_key, g3stKey);
            GDEDataManager.ResetToDefault(_key, g2stKey);
            GDEDataManager.ResetToDefault(_key, g1stKey);
            GDEDataManager.ResetToDefault(_key, hpKey);

            System.Collections.Generic.Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key,dict);
        }
    }
}
