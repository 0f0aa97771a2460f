/*
 * Wraps one user-data entry of sixteen values (nine ints, five floats and two strings) and keeps
 * each field in step with GDEDataManager. In saved data each value is addressed by the composite
 * key "<entry key>_<field name>", built from _key and the static name strings. Loading reads
 * values from the entry's dictionary and then passes each one to the manager's matching getter.
 * Property setters write back only when the value changes. The per-field Reset methods and
 * ResetAll restore defaults through the manager and then re-read the dictionary, so the cached
 * fields match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// Serializable, so Unity can store the private fields marked SerializeField along with the
    /// inherited key.
    /// </summary>
    [System.Serializable]
    public class GDEUserDataData : IGDEData, IGDEPropertyForbiddenSkipLevelCount, IGDEPropertyFreeModeCheckPointReward, IGDEPropertyFreeModeInitPeopleCount, IGDEPropertyGameOil, IGDEPropertyGamePP, IGDEPropertyMaxOil, IGDEPropertyMaxPP, IGDEPropertyMoney, IGDEPropertyNormalCheckPointReward, IGDEPropertyNowcar, IGDEPropertyNowlevel, IGDEPropertyNowScene, IGDEPropertyOilAddTime, IGDEPropertyOilUseEmptyTime, IGDEPropertyPpAddTime, IGDEPropertyUnlockStarsNumber
    {
        /// <summary>
        /// Backing fields hold the cached values the getters return. Only the setters, the load
        /// methods and the Reset methods change them, and a get never calls the manager.
        /// </summary>
        [SerializeField]
        private int _money;
        [SerializeField]
        private int _nowlevel;
        [SerializeField]
        private int _gamePP;
        [SerializeField]
        private int _maxPP;
        [SerializeField]
        private int _unlockStarsNumber;
        [SerializeField]
        private int _forbiddenSkipLevelCount;
        [SerializeField]
        private int _freeModeInitPeopleCount;
        [SerializeField]
        private int _normalCheckPointReward;
        [SerializeField]
        private int _freeModeCheckPointReward;
        /// <summary>
        /// Float fields are saved through SetFloat and GetFloat and are compared exactly in their
        /// setters.
        /// </summary>
        [SerializeField]
        private float _ppAddTime;
        [SerializeField]
        private float _gameOil;
        [SerializeField]
        private float _MaxOil;
        [SerializeField]
        private float _oilAddTime;
        [SerializeField]
        private float _oilUseEmptyTime;
        /// <summary>
        /// The constructors set only _key, so both strings are null until a load method assigns
        /// them.
        /// </summary>
        [SerializeField]
        private string _nowcar;
        [SerializeField]
        private string _nowScene;
              
        /// <summary>
        /// Leaves _key empty and every value at its type default (0, 0f or null). A later
        /// LoadFromDict or LoadFromSavedData supplies the key and the values.
        /// </summary>
        public GDEUserDataData ()
        {
            _key = string.Empty;
        }
        /// <summary>
        /// Sets only the key, and the values stay at their defaults until a load method runs.
        /// </summary>
        public GDEUserDataData (string key)
        {
            _key = key;
        }
              
        /// <summary>
        /// Each name serves both as the dictionary key for the default and as the suffix of the
        /// saved-data key. Renaming one makes both reads and writes use a different key for that
        /// value.
        /// </summary>
        private static string moneyKey = "money";
        private static string nowlevelKey = "nowlevel";
        private static string gamePPKey = "gamePP";
        private static string maxPPKey = "maxPP";
        private static string unlockStarsNumberKey = "unlockStarsNumber";
        private static string forbiddenSkipLevelCountKey = "forbiddenSkipLevelCount";
        private static string freeModeInitPeopleCountKey = "freeModeInitPeopleCount";
        private static string normalCheckPointRewardKey = "normalCheckPointReward";
        private static string freeModeCheckPointRewardKey = "freeModeCheckPointReward";
        private static string ppAddTimeKey = "ppAddTime";
        private static string gameOilKey = "gameOil";
        private static string MaxOilKey = "MaxOil";
        private static string oilAddTimeKey = "oilAddTime";
        private static string oilUseEmptyTimeKey = "oilUseEmptyTime";
        private static string nowcarKey = "nowcar";
        private static string nowSceneKey = "nowScene";
              
        public int money {
            get {
                return _money;
            }
            // Example: with _key "player", changing money from 100 to 150 calls
            // SetInt("player_money", 150), and assigning 150 again makes no call.
            set {
                if (_money != value) {
                    _money = value;
                    GDEDataManager.SetInt (_key + "_" + moneyKey, _money);
                }
            }
        }
        public int nowlevel {
            get {
                return _nowlevel;
            }
            set {
                if (_nowlevel != value) {
                    _nowlevel = value;
                    GDEDataManager.SetInt (_key + "_" + nowlevelKey, _nowlevel);
                }
            }
        }
        /// <summary>
        /// The setters do no range checks and tie no fields together: gamePP is not limited by
        /// maxPP, and negative counts are stored as given.
        /// </summary>
        public int gamePP {
            get {
                return _gamePP;
            }
            set {
                if (_gamePP != value) {
                    _gamePP = value;
                    GDEDataManager.SetInt (_key + "_" + gamePPKey, _gamePP);
                }
            }
        }
        public int maxPP {
            get {
                return _maxPP;
            }
            set {
                if (_maxPP != value) {
                    _maxPP = value;
                    GDEDataManager.SetInt (_key + "_" + maxPPKey, _maxPP);
                }
            }
        }
        public int unlockStarsNumber {
            get {
                return _unlockStarsNumber;
            }
            set {
                if (_unlockStarsNumber != value) {
                    _unlockStarsNumber = value;
                    GDEDataManager.SetInt (_key + "_" + unlockStarsNumberKey, _unlockStarsNumber);
                }
            }
        }
        public int forbiddenSkipLevelCount {
            get {
                return _forbiddenSkipLevelCount;
            }
            set {
                if (_forbiddenSkipLevelCount != value) {
                    _forbiddenSkipLevelCount = value;
                    GDEDataManager.SetInt (_key + "_" + forbiddenSkipLevelCountKey, _forbiddenSkipLevelCount);
                }
            }
        }
        public int freeModeInitPeopleCount {
            get {
                return _freeModeInitPeopleCount;
            }
            set {
                if (_freeModeInitPeopleCount != value) {
                    _freeModeInitPeopleCount = value;
                    GDEDataManager.SetInt (_key + "_" + freeModeInitPeopleCountKey, _freeModeInitPeopleCount);
                }
            }
        }
        public int normalCheckPointReward {
            get {
                return _normalCheckPointReward;
            }
            set {
                if (_normalCheckPointReward != value) {
                    _normalCheckPointReward = value;
                    GDEDataManager.SetInt (_key + "_" + normalCheckPointRewardKey, _normalCheckPointReward);
                }
            }
        }
        public int freeModeCheckPointReward {
            get {
                return _freeModeCheckPointReward;
            }
            set {
                if (_freeModeCheckPointReward != value) {
                    _freeModeCheckPointReward = value;
                    GDEDataManager.SetInt (_key + "_" + freeModeCheckPointRewardKey, _freeModeCheckPointReward);
                }
            }
        }
        public float ppAddTime {
            get {
                return _ppAddTime;
            }
            set {
                if (_ppAddTime != value) {
                    _ppAddTime = value;
                    GDEDataManager.SetFloat (_key + "_" + ppAddTimeKey, _ppAddTime);
                }
            }
        }
        /// <summary>
        /// Exact comparison: re-assigning the same float skips the write, and any differing value,
        /// however close, calls SetFloat. Assigning NaN writes every time because NaN never equals
        /// itself.
        /// </summary>
        public float gameOil {
            get {
                return _gameOil;
            }
            set {
                if (_gameOil != value) {
                    _gameOil = value;
                    GDEDataManager.SetFloat (_key + "_" + gameOilKey, _gameOil);
                }
            }
        }
        /// <summary>
        /// Saved under "&lt;key&gt;_MaxOil", with a capital M, unlike the other float names.
        /// </summary>
        public float MaxOil {
            get {
                return _MaxOil;
            }
            set {
                if (_MaxOil != value) {
                    _MaxOil = value;
                    GDEDataManager.SetFloat (_key + "_" + MaxOilKey, _MaxOil);
                }
            }
        }
        public float oilAddTime {
            get {
                return _oilAddTime;
            }
            set {
                if (_oilAddTime != value) {
                    _oilAddTime = value;
                    GDEDataManager.SetFloat (_key + "_" + oilAddTimeKey, _oilAddTime);
                }
            }
        }
        public float oilUseEmptyTime {
            get {
                return _oilUseEmptyTime;
            }
            set {
                if (_oilUseEmptyTime != value) {
                    _oilUseEmptyTime = value;
                    GDEDataManager.SetFloat (_key + "_" + oilUseEmptyTimeKey, _oilUseEmptyTime);
                }
            }
        }
        /// <summary>
        /// String != compares contents, so an equal string from another instance makes no write.
        /// Null and "" count as different, so switching between them does write.
        /// </summary>
        public string nowcar {
            get {
                return _nowcar;
            }
            set {
                if (_nowcar != value) {
                    _nowcar = value;
                    GDEDataManager.SetString (_key + "_" + nowcarKey, _nowcar);
                }
            }
        }
        public string nowScene {
            get {
                return _nowScene;
            }
            set {
                if (_nowScene != value) {
                    _nowScene = value;
                    GDEDataManager.SetString (_key + "_" + nowSceneKey, _nowScene);
                }
            }
        }
              
        /// <summary>
        /// The order matters: dictionary values go into the fields first, and LoadFromSavedData
        /// then passes those field values as the second argument of each getter.
        /// </summary>
        public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // A null dictionary skips the dictionary step, so the fields' previous values are what
            // the saved-data getters receive.
            if (dict == null) {
                LoadFromSavedData (dataKey);
                return;
            }
                     
            // Each out argument is assigned by its Try call, so the previous cached value is
            // replaced whether or not the entry exists.
            dict.TryGetInt (moneyKey, out _money);
            dict.TryGetInt (nowlevelKey, out _nowlevel);
            dict.TryGetInt (gamePPKey, out _gamePP);
            dict.TryGetInt (maxPPKey, out _maxPP);
            dict.TryGetInt (unlockStarsNumberKey, out _unlockStarsNumber);
            dict.TryGetInt (forbiddenSkipLevelCountKey, out _forbiddenSkipLevelCount);
            dict.TryGetInt (freeModeInitPeopleCountKey, out _freeModeInitPeopleCount);
            dict.TryGetInt (normalCheckPointRewardKey, out _normalCheckPointReward);
            dict.TryGetInt (freeModeCheckPointRewardKey, out _freeModeCheckPointReward);
            dict.TryGetFloat (ppAddTimeKey, out _ppAddTime);
            dict.TryGetFloat (gameOilKey, out _gameOil);
            dict.TryGetFloat (MaxOilKey, out _MaxOil);
            dict.TryGetFloat (oilAddTimeKey, out _oilAddTime);
            dict.TryGetFloat (oilUseEmptyTimeKey, out _oilUseEmptyTime);
            dict.TryGetString (nowcarKey, out _nowcar);
            dict.TryGetString (nowSceneKey, out _nowScene);
            LoadFromSavedData (dataKey);
            return;
        }
              
        /// <summary>
        /// Also usable on its own to refresh from saved data. It sets _key first, so calling it
        /// with another key rebinds this object to that entry.
        /// </summary>
        public override void LoadFromSavedData (string dataKey)
        {
            _key = dataKey;
            // Example: with _key "player" this reads "player_money", the same key the money setter
            // writes.
            _money = GDEDataManager.GetInt (_key + "_" + moneyKey, _money);
            _nowlevel = GDEDataManager.GetInt (_key + "_" + nowlevelKey, _nowlevel);
            _gamePP = GDEDataManager.GetInt (_key + "_" + gamePPKey, _gamePP);
            _maxPP = GDEDataManager.GetInt (_key + "_" + maxPPKey, _maxPP);
            _unlockStarsNumber = GDEDataManager.GetInt (_key + "_" + unlockStarsNumberKey, _unlockStarsNumber);
            _forbiddenSkipLevelCount = GDEDataManager.GetInt (_key + "_" + forbiddenSkipLevelCountKey, _forbiddenSkipLevelCount);
            _freeModeInitPeopleCount = GDEDataManager.GetInt (_key + "_" + freeModeInitPeopleCountKey, _freeModeInitPeopleCount);
            _normalCheckPointReward = GDEDataManager.GetInt (_key + "_" + normalCheckPointRewardKey, _normalCheckPointReward);
            _freeModeCheckPointReward = GDEDataManager.GetInt (_key + "_" + freeModeCheckPointRewardKey, _freeModeCheckPointReward);
            _ppAddTime = GDEDataManager.GetFloat (_key + "_" + ppAddTimeKey, _ppAddTime);
            _gameOil = GDEDataManager.GetFloat (_key + "_" + gameOilKey, _gameOil);
            _MaxOil = GDEDataManager.GetFloat (_key + "_" + MaxOilKey, _MaxOil);
            _oilAddTime = GDEDataManager.GetFloat (_key + "_" + oilAddTimeKey, _oilAddTime);
            _oilUseEmptyTime = GDEDataManager.GetFloat (_key + "_" + oilUseEmptyTimeKey, _oilUseEmptyTime);
            _nowcar = GDEDataManager.GetString (_key + "_" + nowcarKey, _nowcar);
            _nowScene = GDEDataManager.GetString (_key + "_" + nowSceneKey, _nowScene);
        }
              
        /// <summary>
        /// Per-field reset: ResetToDefault restores the stored value for this field, then Get
        /// fetches the entry's dictionary so the default can be copied into the cache.
        /// </summary>
        public void Reset_money ()
        {
            GDEDataManager.ResetToDefault (_key, moneyKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            // Only this field's dictionary value is copied, and saved data is not re-read, unlike
            // ResetAll.
            dict.TryGetInt (moneyKey, out _money);
        }
        public void Reset_nowlevel ()
        {
            GDEDataManager.ResetToDefault (_key, nowlevelKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetInt (nowlevelKey, out _nowlevel);
        }
        public void Reset_gamePP ()
        {
            GDEDataManager.ResetToDefault (_key, gamePPKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetInt (gamePPKey, out _gamePP);
        }
        public void Reset_maxPP ()
        {
            GDEDataManager.ResetToDefault (_key, maxPPKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetInt (maxPPKey, out _maxPP);
        }
        public void Reset_unlockStarsNumber ()
        {
            GDEDataManager.ResetToDefault (_key, unlockStarsNumberKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetInt (unlockStarsNumberKey, out _unlockStarsNumber);
        }
        public void Reset_forbiddenSkipLevelCount ()
        {
            GDEDataManager.ResetToDefault (_key, forbiddenSkipLevelCountKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetInt (forbiddenSkipLevelCountKey, out _forbiddenSkipLevelCount);
        }
        public void Reset_freeModeInitPeopleCount ()
        {
            GDEDataManager.ResetToDefault (_key, freeModeInitPeopleCountKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetInt (freeModeInitPeopleCountKey, out _freeModeInitPeopleCount);
        }
        public void Reset_normalCheckPointReward ()
        {
            GDEDataManager.ResetToDefault (_key, normalCheckPointRewardKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetInt (normalCheckPointRewardKey, out _normalCheckPointReward);
        }
        public void Reset_freeModeCheckPointReward ()
        {
            GDEDataManager.ResetToDefault (_key, freeModeCheckPointRewardKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetInt (freeModeCheckPointRewardKey, out _freeModeCheckPointReward);
        }
        /// <summary>
        /// Same pattern as the int resets, with TryGetFloat reading the dictionary value as a
        /// float.
        /// </summary>
        public void Reset_ppAddTime ()
        {
            GDEDataManager.ResetToDefault (_key, ppAddTimeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetFloat (ppAddTimeKey, out _ppAddTime);
        }
        public void Reset_gameOil ()
        {
            GDEDataManager.ResetToDefault (_key, gameOilKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetFloat (gameOilKey, out _gameOil);
        }
        public void Reset_MaxOil ()
        {
            GDEDataManager.ResetToDefault (_key, MaxOilKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetFloat (MaxOilKey, out _MaxOil);
        }
        public void Reset_oilAddTime ()
        {
            GDEDataManager.ResetToDefault (_key, oilAddTimeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetFloat (oilAddTimeKey, out _oilAddTime);
        }
        public void Reset_oilUseEmptyTime ()
        {
            GDEDataManager.ResetToDefault (_key, oilUseEmptyTimeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetFloat (oilUseEmptyTimeKey, out _oilUseEmptyTime);
        }
        /// <summary>
        /// String resets use TryGetString to replace the cached string with the dictionary's
        /// default.
        /// </summary>
        public void Reset_nowcar ()
        {
            GDEDataManager.ResetToDefault (_key, nowcarKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetString (nowcarKey, out _nowcar);
        }
        public void Reset_nowScene ()
        {
            GDEDataManager.ResetToDefault (_key, nowSceneKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            dict.TryGetString (nowSceneKey, out _nowScene);
        }
        public void ResetAll ()
        {
            //Sets and saves all values in this class to their default value. Also resets the cached references in this object.
            GDEDataManager.ResetToDefault (_key, moneyKey);
            // A field added to this class needs its own ResetToDefault call here, plus lines in
            // both load methods. Without them it is left out of this reset.
            GDEDataManager.ResetToDefault (_key, nowlevelKey);
            GDEDataManager.ResetToDefault (_key, nowcarKey);
            GDEDataManager.ResetToDefault (_key, nowSceneKey);
            GDEDataManager.ResetToDefault (_key, gamePPKey);
            GDEDataManager.ResetToDefault (_key, maxPPKey);
            GDEDataManager.ResetToDefault (_key, ppAddTimeKey);
            GDEDataManager.ResetToDefault (_key, unlockStarsNumberKey);
            GDEDataManager.ResetToDefault (_key, gameOilKey);
            GDEDataManager.ResetToDefault (_key, MaxOilKey);
            GDEDataManager.ResetToDefault (_key, oilAddTimeKey);
            GDEDataManager.ResetToDefault (_key, oilUseEmptyTimeKey);
            GDEDataManager.ResetToDefault (_key, forbiddenSkipLevelCountKey);
            GDEDataManager.ResetToDefault (_key, freeModeInitPeopleCountKey);
            GDEDataManager.ResetToDefault (_key, normalCheckPointRewardKey);
            GDEDataManager.ResetToDefault (_key, freeModeCheckPointRewardKey);
                         
            Dictionary<string, object> dict;
            GDEDataManager.Get (_key, out dict);
            // LoadFromDict refreshes every cached field in one pass and also runs
            // LoadFromSavedData, so each field ends up with whatever the manager's getters return
            // after the resets.
            LoadFromDict (_key, dict);
        }
    }
}
