/*
 * Keeps game mode state in PlayerPrefs through one ModeInfo component on a GameObject that is
 * created on first use and kept across scene loads. It stores a free mode unlock flag, the current
 * mode as an int-backed ModeTypes value, and a saved car position and angle as six floats. Start
 * locks free mode on the first run only. UnlockFreeMode sets the flag once a star count from
 * GameConfiguration meets its threshold.
 */
using UnityEngine;

public class ModeInfo : MonoBehaviour
{
    public string FreeModeIsUnLock = "FreeModeIsUnLock";
    private const string NowTypeKey = "NowTypeIndex";

    private ModeTypes _nowModeType;

    static ModeInfo sington;
    /// <summary>
    /// The first call builds a GameObject named "ModeInfoSington" and marks it DontDestroyOnLoad,
    /// so later calls, even after a scene change, return that same component.
    /// </summary>
    public static ModeInfo GetSington()
    {
        if (sington == null)
        {
            GameObject holder = new GameObject();
            holder.name = "ModeInfoSington";
            DontDestroyOnLoad(holder);
            sington = holder.AddComponent<ModeInfo>();
        }
        return sington;
    }

    /// <summary>
    /// Any nonzero stored value reads as true, and a key that was never set reads as false through
    /// the default of 0.
    /// </summary>
    public bool FreeModeIsUnlock {
        get
        {
            return PlayerPrefs.GetInt(FreeModeIsUnLock, 0) == 0? false:true;
        }
        set
        {
            PlayerPrefs.SetInt(FreeModeIsUnLock, value?1:0);
        }
    }

    public bool IsInFreeMode
    {
        get
        {
           return nowModeType == ModeTypes.Free;
        }
    }
    /// <summary>
    /// The getter reads PlayerPrefs again on every access, so _nowModeType only mirrors the last
    /// read or write. A missing key gives the ModeTypes value cast from 0.
    /// </summary>
    public ModeTypes nowModeType
    {
        get
        {
            _nowModeType = (ModeTypes)PlayerPrefs.GetInt(NowTypeKey, 0);
            return _nowModeType;
        }
        set
        {
            _nowModeType = value;
            PlayerPrefs.SetInt(NowTypeKey,(int)value);
        }
    }

    public string carPosition_X = "carPosition_X";
    public string carPosition_Y = "carPosition_Y";
    public string carPosition_Z = "carPosition_Z";
    public string carAngle_X = "carAngle_X";
    public string carAngle_Y = "carAngle_Y";
    public string carAngle_Z = "carAngle_Z";

    /// <summary>
    /// Each axis is written under its own key. oldCarPosition and oldCarAngle read these keys back
    /// and get 0 for any key that was never stored.
    /// </summary>
    public void StoreCarPosition(Vector3 position, Vector3 angle)
    {
        PlayerPrefs.SetFloat(carPosition_X, position.x);
        PlayerPrefs.SetFloat(carPosition_Y, position.y);
        PlayerPrefs.SetFloat(carPosition_Z, position.z);
        PlayerPrefs.SetFloat(carAngle_X, angle.x);
        PlayerPrefs.SetFloat(carAngle_Y, angle.y);
        PlayerPrefs.SetFloat(carAngle_Z, angle.z);
    }

    public Vector3 oldCarPosition()
    {
        return new Vector3(PlayerPrefs.GetFloat(carPosition_X),
                           PlayerPrefs.GetFloat(carPosition_Y),
                           PlayerPrefs.GetFloat(carPosition_Z));
    }

    public Vector3 oldCarAngle()
    {
        return new Vector3(PlayerPrefs.GetFloat(carAngle_X),
                           PlayerPrefs.GetFloat(carAngle_Y),
                           PlayerPrefs.GetFloat(carAngle_Z));
    }

    // Use this for initialization
    void Start()
    {
        GameStartSet();
    }

    public void GameStartSet()
    {
        // The "FristTime_Set" key is written only once, so later launches do not lock a free mode
        // that was already unlocked.
        if (PlayerPrefs.GetInt("FristTime_Set",0 ) == 0)
        {
            PlayerPrefs.SetInt(FreeModeIsUnLock, 0);
            PlayerPrefs.SetInt("FristTime_Set", 1);
        }
    }

    /// <summary>
    /// If the threshold is 30 and the current count is 30, the &gt;= test passes, the flag becomes
    /// 1 and the method returns true. Once the flag is 1, the method keeps returning true even if
    /// the count later falls.
    /// </summary>
    public bool UnlockFreeMode()
    {
        if (GameConfiguration.GetNowUnLockStar() >= GameConfiguration.NeedUnlockStar)
        {
            PlayerPrefs.SetInt(FreeModeIsUnLock, 1);
            return true;
        }

        if (PlayerPrefs.GetInt(FreeModeIsUnLock) == 1)
        {
            return true;
        }
        return false;
    }

    public int NowStarNumber()
    {
        int count = 0;
        // Adds up nowStars for level indices 0 through 64, which is 65 levels read from Main.
        for (int i = 0; i < 65; i++)
        {
            count += Main.Sington().GetNowLevelData(i).nowStars;
        }
        return count; 
    }
}
