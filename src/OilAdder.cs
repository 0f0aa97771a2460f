using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bus's fuel, kept across scenes like ModeInfo. It owns the user record's gameOil (up to
/// MaxOil): while the bus drives in free mode a full tank lasts oilUseEmptyTime seconds, and
/// while the tank is not full one unit comes back every oilAddTime seconds. An empty tank takes
/// the control away and posts "OnBuyOil" (once until the fuel panel closes); a change of the
/// full or bought state posts "CheckBuyState". The bought pass (realMoneyBuy_Oil) stops the
/// drain until futureTime_24Hour_Oil, then it is cleared.
/// </summary>
public class OilAdder : MonoBehaviour
{
	public string realMoneyBuy_Oil = "realMoneyBuy_Oil";
	public string futureTime_24Hour_Oil = "futureTime_24Hour_Oil";
	public float remainAddoilTime;
	public bool showADsFlag;
	public bool postOnBuyOil = true;

	static OilAdder sington;
	bool wasFull;
	bool wasBought;
	bool stoppedCar;
	Vector3 lastCarPosition;

	public static OilAdder GetSington()
	{
		if (sington == null)
		{
			GameObject g = new GameObject();
			g.name = "OilAdderSington";
			DontDestroyOnLoad(g);
			sington = g.AddComponent<OilAdder>();
			sington.remainAddoilTime = Main.Sington().GetUserData().oilAddTime;
			sington.wasFull = sington.OilIsFull();
			sington.wasBought = sington.IsBought();
		}
		return sington;
	}

	/// <summary>
	/// Seconds left on the bought pass, in the units BuySucceeded stores
	/// (DayOfYear*86400 + seconds of the day); 0 when there is none.
	/// </summary>
	public float RemainTime_24Hour
	{
		get
		{
			float future;
			float.TryParse(PlayerPrefs.GetString(futureTime_24Hour_Oil), out future);
			return Mathf.Max(0, future - (float)(System.DateTime.Now.DayOfYear * 86400 + System.DateTime.Now.TimeOfDay.TotalSeconds));
		}
	}

	bool IsBought()
	{
		return PlayerPrefs.GetInt(realMoneyBuy_Oil) == 1;
	}

	public bool OilIsFull()
	{
		return Main.Sington().GetUserData().gameOil >= Main.Sington().GetUserData().MaxOil;
	}

	public float OilPesent()
	{
		return Main.Sington().GetUserData().gameOil / Main.Sington().GetUserData().MaxOil * 100;
	}

	/// <summary>
	/// Writes seconds as "mm:ss", or "h:mm:ss" from an hour up.
	/// </summary>
	public void SetTime(Text t, float seconds)
	{
		int s = (int)seconds;
		t.text = s >= 3600 ? string.Format("{0}:{1:00}:{2:00}", s / 3600, s / 60 % 60, s % 60) : string.Format("{0:00}:{1:00}", s / 60, s % 60);
	}

	/// <summary>
	/// Adds this much fuel, up to MaxOil, and gives back the control an empty tank took.
	/// </summary>
	public void WatchADsdPlayerLife(float amount)
	{
		GameDataEditor.GDEUserDataData user = Main.Sington().GetUserData();
		user.gameOil = Mathf.Min(user.MaxOil, user.gameOil + amount);
		if (stoppedCar && CarParkGameRule.single != null)
		{
			CarParkGameRule.single.userCar.canControl = true;
		}
		stoppedCar = false;
	}

	void Update()
	{
		GameDataEditor.GDEUserDataData user = Main.Sington().GetUserData();
		if (IsBought() && RemainTime_24Hour <= 0)
		{
			PlayerPrefs.SetInt(realMoneyBuy_Oil, 0);
		}

		// The refill runs on real time, also outside the level.
		if (OilIsFull())
		{
			remainAddoilTime = user.oilAddTime;
		}
		else
		{
			remainAddoilTime -= Time.unscaledDeltaTime;
			if (remainAddoilTime <= 0)
			{
				remainAddoilTime = user.oilAddTime;
				WatchADsdPlayerLife(1);
			}
		}

		Drive(user);

		if (OilIsFull() != wasFull || IsBought() != wasBought)
		{
			wasFull = OilIsFull();
			wasBought = IsBought();
			NotificationCenter.DefaultCenter.PostNotification(this, "CheckBuyState");
		}
	}

	/// <summary>
	/// Fuel is used while the bus moves under the player's control in free mode, unless the pass
	/// is bought; when it runs out the bus is stopped.
	/// </summary>
	void Drive(GameDataEditor.GDEUserDataData user)
	{
		CarParkGameRule rule = CarParkGameRule.single;
		if (rule == null || !rule.isFreeMode || rule.userCar == null)
		{
			return;
		}
		Vector3 position = rule.userCar.transform.position;
		bool moved = position != lastCarPosition;
		lastCarPosition = position;
		if (!moved || !rule.userCar.canControl || IsBought())
		{
			return;
		}
		user.gameOil = Mathf.Max(0, user.gameOil - user.MaxOil / user.oilUseEmptyTime * Time.deltaTime);
		if (user.gameOil <= 0)
		{
			rule.userCar.canControl = false;
			stoppedCar = true;
			if (postOnBuyOil)
			{
				postOnBuyOil = false;
				NotificationCenter.DefaultCenter.PostNotification(this, "OnBuyOil");
			}
		}
	}
}
