/*
 * Debug driver for TrafficNavigation. It keeps one navigation running from the user's car to the
 * mission arrow's look target. It turns navigation on or off after Escape is pressed repeateCount
 * times with no gap longer than buttonInterval, and a label shows the press count and the time
 * left.
 */
using UnityEngine;

public class TrafficNavigationTestDemo : MonoBehaviour {

	public CarParkGameRule gamerule;
	public TrafficNavigation trafficNavigation;
	public float buttonInterval = 1f;
	public int repeateCount = 10;

	public float buttonIntervalLeft = 0;
	public int nowRepeatCount = 0 ;

	public MissionArrow missionArrow;
	public Transform targetPoint{
		get
		{
			return missionArrow.lookTarget;
		}
	}
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		
		if (gamerule == null)
			gamerule = CarParkGameRule.single;

		// Each press restarts the countdown, and when it runs out the count goes back to zero.
		// With an interval of 1 and a count of 10, ten presses that each come within a second of
		// the last one toggle navigation.
		buttonIntervalLeft -= Time.deltaTime;

		if (Input.GetKeyDown (KeyCode.Escape))
		{
			nowRepeatCount ++;
			buttonIntervalLeft = buttonInterval;
		}

		if (buttonIntervalLeft <= 0) 
		{
			nowRepeatCount  = 0;
		}

		if (nowRepeatCount >= repeateCount) 
		{
			ToggleNavigation ();
		}

		// Starts a route when none exists, or retargets the single route when the arrow's target
		// has changed; with two or more routes, nothing is done.
		if (trafficNavigation.targetNavigationList.Count == 0 && gamerule.userCar != null && targetPoint != null) {
			SetTarget ();
		} else if (gamerule.userCar != null && targetPoint != null && trafficNavigation.targetNavigationList.Count == 1
			&& trafficNavigation.targetNavigationList [0].targetPoint.point != targetPoint) 
		{
			trafficNavigation.ChangeNavigationPoint (trafficNavigation.targetNavigationList [0], null, targetPoint);
		}
	}

	public void SetTarget()
	{
		trafficNavigation.AddNavigation (gamerule.userCar.transform, targetPoint,NavigationOption.Both );
	}

	public void ToggleNavigation()
	{
		nowRepeatCount = 0;
		trafficNavigation.ToggleNavigation ();
	}
	public void OnGUI()
	{
		if (nowRepeatCount > 0)
		{
			GUILayout.Label (nowRepeatCount.ToString () + "/" +repeateCount.ToString() + " to Toggle :" + (!trafficNavigation.enabled).ToString () + "  -> Time Left : " + (buttonIntervalLeft.ToString ("f2")));
		}
	}
}
