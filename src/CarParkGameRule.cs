/*
 * Runs one bus-driving scene from spawn to result screen. Awake reads the current level and mode
 * and fades in a black panel. Start builds the level from Resources, spawns the chosen bus at a
 * start node or a stored free-mode position, points the follow camera at it, and starts music, the
 * star-threshold coroutine and a once-a-second arrow refresh. Update advances the elapsed time
 * counter and feeds UI readouts. Win, fail and accident paths arrive through NotificationCenter
 * messages or delayed DOTween calls; they set isWin or isFail, change TimeManager.scale and open
 * the matching panel. CarControl gates the player's input, and the engine button grants it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine.UI;
using UnityEngine.Events;
using LPHintInfo;
using DG.Tweening;
using milaTor.Widget;
public class CarParkGameRule : MonoBehaviour
{
    public TruckUi truckUI;
	public SmoothFollow followCamera;
	public Camera followCameraComponent;
	public TransformTrack lodSourceTrack;

	public InGameMission ingameMission;
	public int peopleRewardOnePeople = 100;
    /// <summary>
    /// Elapsed seconds, not a countdown: Update adds deltaTime, and the star checks reward lower
    /// values. Start sets it to 1 in mission mode and 1000 in free mode.
    /// </summary>
    public float time = 100;
    public float hp = 3;
	public int level = 1;
	public MissionArrow arrow;
	public bool enableCloseByRadioButton = true;

	/// <summary>
	/// True only when a follow camera exists and its current follow data is named
	/// firstCameraViewName.
	/// </summary>
	public bool IsInFirstView{
		get{
			if (followCamera != null && firstCameraViewName == followCamera.nowFollowData.name)
			{
				return true;
			}
			return false;
 		}
	}

	/// <summary>
	/// Compared against follow data names and cameraList entries to detect the first-person view.
	/// </summary>
	public string firstCameraViewName = "FristCamera";
	public bool arrowLookOther;
	public bool decreaseTime = true;
	public List<GetOnBusNode> getOnMissionList = new List<GetOnBusNode>();

	public List<GetOffBusNode> getOffMissionList = new List<GetOffBusNode>();
	public List<GetOnAndOffBusNode> getOnAndOffMissionList = new List<GetOnAndOffBusNode>();
	public GameObject player;

	public RCCCarControllerV2 userCar;
	public BusRoadInfo busRoadInfo;
	public FinishSchool finishSchoolAnimationManager;
	/// <summary>
	/// Amount GetVideoRew adds to money when SuccessGetAdditionRewoard runs.
	/// </summary>
	int bonusReward = 1000;

	public Rigidbody userCarRigidbody;
	public string nowCameraName;
	public CarParkUICtrl uiCtrl;

	public int nowCameraIndex;
    public bool loadExcelData;
    public bool isFail;
	public bool isWin;
	public int missionCount;
	public GameObject finalPoint;
    public bool EditorLevel;
	public string[] MusicList;
	public int nowMuiscIndex;
    private int nowGoods;

	private float s1Time;
	private float s2Time;
	private float s3Time;
	public string[] cameraList;
	/// <summary>
	/// Assigned in Awake, so it points to the most recently awakened instance.
	/// </summary>
	public static CarParkGameRule single;
	public GameObject freeModeShow;
	public GameObject proModeShow;
	public bool isFreeMode;
	public EasyTrafficSystem trafficSystem;
	public GameObject freeModeUnLockTip;
	public EasyPrefabNode levelCreator;
	private FreeModeCheckPointManager checkPointManager;
	public Text checkPointRewardRatioText;
	public GameObject controlRoot;
	public SetCarPositionNode carStartPosition;
	public Image blackPanel;
	public bool isPasue;
	public UITween moneyTween;
	public Text RewordText;
	public Button openDoorButton;
	public Button closeDoorButton;
	public bool enginIsStart;
	public Button enginButton;
	public float enginTweenTime;
	public GameObject npcRoot;
	public float carInitUpOffset = 3;
	public bool forceToZeroSpeedWithEmptyOil = true;
	/// <summary>
	/// PlayerPrefs key: Awake writes 0 and OnLevelSelect writes 1 just before loading the Garage
	/// scene.
	/// </summary>
	public static string isOpenMenue = "isOpenMenu";

	void Awake()
	{
        // level is read before anything else so ToggleSkipButton and the reward code can use it
        // for the whole scene.
        level = Main.Sington().GetUserData().nowlevel;
		single = this;
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
		this.SetMode();
		blackPanel.gameObject.SetActive(true);
		// Fades the panel's alpha to 0 over 3 seconds, then BlackPanelChangeOver deactivates it.
		blackPanel.DOColor(new Color(0, 0, 0, 0), 3).OnComplete(BlackPanelChangeOver);

		if(finishSchoolAnimationManager == null)
		{
			finishSchoolAnimationManager = FindObjectOfType<FinishSchool>();
		}
		PlayerPrefs.SetInt(isOpenMenue, 0);
	}
	
	public void BlackPanelChangeOver()
	{
		blackPanel.gameObject.SetActive(false);
	}
	
	void ShowAD()
	{
		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
    }

	/// <summary>
	/// Reads the mode from ModeInfo, shows the matching UI root and turns time counting off in free
	/// mode. The reward label shows the free-mode or normal checkpoint reward to match.
	/// </summary>
	public void SetMode()
	{
        if (ModeInfo.GetSington().IsInFreeMode)
        {
            isFreeMode = true;
            freeModeShow.SetActive(true);
            proModeShow.SetActive(false);
			decreaseTime = false;
        }
        else
        {
            isFreeMode = false;
            freeModeShow.SetActive(false);
            proModeShow.SetActive(true);
			decreaseTime = true;
        }

		if (checkPointRewardRatioText != null)
		{
			checkPointRewardRatioText.text = "" + (isFreeMode ? Main.Sington().GetUserData().freeModeCheckPointReward : Main.Sington().GetUserData().normalCheckPointReward) ;
		}

		uiCtrl.SetMode(isFreeMode);
	}
	
	/// <summary>
	/// Relies on Awake having already run SetMode, because isFreeMode chooses the spawn branch
	/// below.
	/// </summary>
	void Start()
	{
		trafficSystem = EasyTrafficSystem.single;
		if (trafficSystem != null)
		{
			// Traffic stays disabled for the first 3 seconds while the bus is placed, then the
			// delayed call re-enables it.
			trafficSystem.canUse = false;
		}

		DOVirtual.DelayedCall(3, ()=>{if (trafficSystem != null) trafficSystem.canUse = true;});
		ToggleSkipButton(false);

		ToggleCloseButton(false);
		ToggleOpenDoor(false);
		// ShowEnginStart stops time counting and removes car control until EngineClicked runs.
		ShowEnginStart();

		//任务碰撞完成
		NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        // NotificationCenter delivers these messages to the methods of the same names on this
        // component.
        NotificationCenter.DefaultCenter.AddObserver(this, "TriggerCheckPoint");
        if (!isFreeMode)
        {
            ingameMission.InitData(Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel));
            if (!EditorLevel)
            {
                // Loads the prefab at "Level/Level" plus the level number, for example
                // "Level/Level3" for level 3. AutoCreat is cleared so that creation happens only
                // through the explicit LoadAsset call.
                levelCreator = ((GameObject)Instantiate(Resources.Load("Level/Level" + Main.Sington().GetUserData().nowlevel))).GetComponent<EasyPrefabNode>();
                levelCreator.AutoCreat = false;
				levelCreator.LoadAsset();
				// Both mission branches start the counter at 1; the level's Time value goes to
				// uiCtrl.doubleTime instead.
				time = 1;
                uiCtrl.doubleTime = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).Time;
            }
			else
			{
				time = 1;
			}

			// With EditorLevel set, levelCreator is whatever the inspector holds; if that is null,
			// the mission lists keep their inspector contents and no start node is read.
			if (levelCreator != null)
			{
				getOnMissionList.Clear();
				getOnMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOnBusNode>());

				getOffMissionList.Clear();
				getOffMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOffBusNode>());

				getOnAndOffMissionList.Clear();
				getOnAndOffMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOnAndOffBusNode>());
				carStartPosition = levelCreator.GetComponentInChildren<SetCarPositionNode>();
			}
			// Loads the prefab at "Bus/" plus the chosen car. The default spawn is the prefab's
			// own pose raised by carInitUpOffset (3 units by default), and a SetCarPositionNode in
			// the level overrides it.
			GameObject carPrefab = Resources.Load<GameObject>("Bus/" + Main.Sington().GetUserData().nowcar);
			Vector3 carPosition = carPrefab.transform.position + Vector3.up * carInitUpOffset;
			Quaternion carQuaternion = carPrefab.transform.rotation;

			if (carStartPosition != null)
			{
				carPosition = carStartPosition.transform.position + Vector3.up * carInitUpOffset;
				carQuaternion = carStartPosition.transform.rotation;
			}

            userCar = Instantiate(carPrefab, carPosition, carQuaternion).GetComponent<RCCCarControllerV2>();
			busRoadInfo = userCar.GetComponentInChildren<BusRoadInfo>();
        }
        else
        {
            // Free mode sets a large counter and never advances it.
            time = 1000;
            decreaseTime = false;

			GameObject carPrefab = Resources.Load<GameObject>("Bus/" + Main.Sington().GetUserData().nowcar);
			Vector3 carPosition = carPrefab.transform.position + Vector3.up * carInitUpOffset;
			Quaternion carQuaternion = carPrefab.transform.rotation;

			// Builds the free-mode level and takes its start node on the first entry, or whenever
			// HaveFreeModeStartPosition was cleared (ShowFail clears it). Otherwise the last
			// stored pose from ModeInfo is restored.
			if(PlayerPrefs.GetInt("FristTimeFreeModeEnterGame",0) == 0  || PlayerPrefs.GetInt("HaveFreeModeStartPosition",0) == 0)
			{
				ingameMission.InitData(Main.Sington().GetNowLevelData(1));
				levelCreator = ((GameObject)Instantiate(Resources.Load("Level/Level_FreeMode"))).GetComponent<EasyPrefabNode>();
				levelCreator.AutoCreat = false;
				levelCreator.LoadAsset();

				if (levelCreator != null)
				{
					getOnMissionList.Clear();
					getOnMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOnBusNode>());

					getOffMissionList.Clear();
					getOffMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOffBusNode>());

					getOnAndOffMissionList.Clear();
					getOnAndOffMissionList.AddRange(levelCreator.GetComponentsInChildren<GetOnAndOffBusNode>());
					carStartPosition = levelCreator.GetComponentInChildren<SetCarPositionNode>();
				}

				if (carStartPosition != null)
				{
					carPosition = carStartPosition.transform.position + Vector3.up * carInitUpOffset;
					carQuaternion = carStartPosition.transform.rotation;

					if (trafficSystem != null)
					{
						trafficSystem.FreashPoint(carPosition, carQuaternion.eulerAngles);
					}
					// StorePosition saves the traffic system's oldCarPosition and oldCarAngle
					// through ModeInfo.
					StorePosition();
				}

				// On a later entry that had to rebuild the start position, the level was only
				// needed for its start node, so it is hidden again.
				if(PlayerPrefs.GetInt("FristTimeFreeModeEnterGame",0) != 0  && levelCreator != null)
				{
					levelCreator.gameObject.SetActive(false);
				}

	            // Setting both flags makes the next entry take the restore branch until a fail
	            // clears the second flag.
	            PlayerPrefs.SetInt("FristTimeFreeModeEnterGame", 1);
	            PlayerPrefs.SetInt("HaveFreeModeStartPosition", 1);
			}
			else
			{
				// Adds the same upward offset to the stored height as a fresh spawn does. The
				// stored pose is also copied into the traffic system so that OnResetPosition and
				// StorePosition use the same point.
				carPosition = new Vector3(ModeInfo.GetSington().oldCarPosition().x,
				                          ModeInfo.GetSington().oldCarPosition().y + carInitUpOffset,
				                          ModeInfo.GetSington().oldCarPosition().z);
				carQuaternion = Quaternion.Euler(ModeInfo.GetSington().oldCarAngle());

				if (trafficSystem != null)
				{
				    trafficSystem.oldCarPosition = ModeInfo.GetSington().oldCarPosition();
				    trafficSystem.oldCarAngle = ModeInfo.GetSington().oldCarAngle();
				}
			}

			checkPointManager =((GameObject)Instantiate(Resources.Load("Level/FreeModeCheckPointManager"))).GetComponent<FreeModeCheckPointManager>();

            userCar = Instantiate(carPrefab, carPosition, carQuaternion).GetComponent<RCCCarControllerV2>();
            // The car controller is enabled half a second after spawning.
            ToggleUserCarEnable(true, 0.5f);

        }
        followCamera.target = userCar.transform;

		// Each OverrideLanvozaCamera on the spawned bus may replace the follow camera's data for
		// this car.
		OverrideLanvozaCamera[] componet = userCar.GetComponents<OverrideLanvozaCamera>();
		for (int i = 0; i < componet.Length; i++)
		{
			componet[i].OverrideTargetData(followCamera);
		}

		ChangeToLookMain();
		nowCameraIndex = 0;
		// Index 0 is saved under "NowCamera" so that ResetCamera can return to it later.
		PlayerPrefs.SetInt("NowCamera", nowCameraIndex);
		followCamera.ChangeCameraByName(cameraList[nowCameraIndex],true);

		Invoke("PlayMusic", 0.1f);

		// Counted after the level prefab is instantiated, so tagged points inside that level are
		// included.
		missionCount = GameObject.FindGameObjectsWithTag("MissionPoint").Length;

		StartCoroutine(DetactTime());
		// Refreshes the arrow target once per second, starting after 0.1 seconds.
		InvokeRepeating("FreashLookTarget", 0.1f, 1);
    }

    /// <summary>
    /// A positive delay defers the change through a DOTween delayed call; zero or less applies it
    /// at once.
    /// </summary>
    public void ToggleUserCarEnable(bool flag, float delayTime = 0)
    {
        if(delayTime > 0)
        {
            DOVirtual.DelayedCall(delayTime, ()=>{
                userCar.enabled = flag;
            });
        }
        else
        {
            userCar.enabled = flag;
        }
    }

	void OnDestroy()
	{
	}

    /// <summary>
    /// Does nothing when the scene has no traffic system.
    /// </summary>
    public void StorePosition()
    {
        if (trafficSystem != null)
        {
            ModeInfo.GetSington().StoreCarPosition(trafficSystem.oldCarPosition, trafficSystem.oldCarAngle);
        }
    }

    /// <summary>
    /// Reads trafficSystem directly, so the scene needs one. Puts the bus back at the stored pose,
    /// raised by carInitUpOffset, with zero speed and zero rigidbody velocity.
    /// </summary>
    public void OnResetPosition()
    {
        userCar.transform.position = new Vector3(trafficSystem.oldCarPosition.x,
                                                 trafficSystem.oldCarPosition.y + carInitUpOffset,
                                                 trafficSystem.oldCarPosition.z);
        userCar.transform.eulerAngles = trafficSystem.oldCarAngle;
        userCar.speed = 0;
        userCar.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
    }

	/// <summary>
	/// Points the arrow at the nearest main or other target. When it is in "other" mode and none is
	/// left, it switches back to main.
	/// </summary>
	void FreashLookTarget()
	{
		arrow.lookTarget = ingameMission.GetNearestTarget(userCar.transform, this.arrowLookOther);
		if (this.arrowLookOther && arrow.lookTarget == null)
		{
			this.ChangeToLookMain();
		}
	}

	/// <summary>
	/// Red marks the arrow as aiming at other targets; ChangeToLookMain sets it back to green.
	/// </summary>
	public void ChangeToLookOther()
	{
		arrow.ChangeColor(Color.red);
		arrowLookOther = true;
	}

	public void ChangeToLookMain()
	{
		arrow.ChangeColor(Color.green);
		arrowLookOther = false;
	}

	/// <summary>
	/// Waits one second before freezing the camera and starting the accident path.
	/// </summary>
	public void CarDead()
	{
		Invoke("DeadAndSetCameraFix",1f);
	}

	void DeadAndSetCameraFix()
	{
		// The camera now follows a new empty object left at the car's last pose, so the view stays
		// put after the crash. Shake is turned off on the "CarBack" data.
		GameObject fixedCameraTarget = new GameObject();
		fixedCameraTarget.transform.position = userCar.transform.position;
		fixedCameraTarget.transform.eulerAngles = userCar.transform.eulerAngles;
		followCamera.target = fixedCameraTarget.transform;
		followCamera.ChangeCameraByName("CarBack",true);
		followCamera.nowFollowData.useShake = false;
		ShowOutSideOver();
	}

    /// <summary>
    /// Waits frame by frame until time reaches g3st, then g2st, then g1st, hiding BestStar3, 2 and
    /// 1 in turn and showing the next threshold. Example: with g3st 60, g2st 90 and g1st 120, the
    /// label reads 60 until time passes 60, then reads 90. If the thresholds are not ascending,
    /// later loops end at once.
    /// </summary>
    IEnumerator DetactTime()
	{
		s1Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st;
		s2Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st;
		s3Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st;
		uiCtrl.bestTime.text = uiCtrl.GetTimeString(s3Time);
		while (time < s3Time)
		{
			yield return null;
		}

		UITween.HideTween("BestStar3");
		uiCtrl.bestTime.text = uiCtrl.GetTimeString(s2Time);

		while (time < s2Time)
		{
			yield return null;
		}

		UITween.HideTween("BestStar2");
		uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);

		while (time < s1Time)
		{
			yield return null;
		}


		UITween.HideTween("BestStar1");
		uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);

	}

	/// <summary>
	/// A negative step goes backwards. When the radio can be closed, going past the last track or
	/// before the first stops the playlist and sets the index to -1, so the next step of 1 lands
	/// on 0 and restarts the playlist.
	/// </summary>
	public string PlayNextMuisc(int step = 1)
	{
		// A step that moves the index past either end lands outside 0..Length-1 and stops the
		// playlist below.
		nowMuiscIndex += step;
		if (!enableCloseByRadioButton)
		{
			// Wraps the index when the radio cannot be closed: with 4 tracks, -1 becomes 3 and 4
			// becomes 0. Because C# % keeps the sign, a result below -Length stays negative.
			nowMuiscIndex = (nowMuiscIndex + MusicList.Length) % MusicList.Length;
		}

		if (nowMuiscIndex >= 0 && nowMuiscIndex < MusicList.Length)
		{
			// Index 0 restarts the "InGame" playlist before its first clip is triggered.
			if (nowMuiscIndex == 0)
			{
				MasterAudio.StartPlaylist("PlaylistController","InGame");
			}
			MasterAudio.TriggerPlaylistClip("PlaylistController",MusicList[nowMuiscIndex]);
			return MusicList[nowMuiscIndex];
		}
		MasterAudio.StopPlaylist("PlaylistController");
		nowMuiscIndex = -1;
		return string.Empty;
	}

    /// <summary>
    /// Starts the "free" or "mission" playlist to match the current mode.
    /// </summary>
    void PlayMusic()
    {
        if (ModeInfo.GetSington().IsInFreeMode)
        {
			MasterAudio.StartPlaylist("PlaylistController","free");
        }
        else
        {
			MasterAudio.StartPlaylist("PlaylistController","mission");
        }
    }

	public void StopTime()
	{
		isPasue = true;
	}

	public void ResetTime()
	{
		isPasue = false;
	}

	void Update()
	{
		// While paused, Update does nothing at all, so timing, fail checks, first-view time and
		// the oil stop all freeze.
		if (isPasue)
		{
			return;
		}
		// Normal levels count only after the start value, before a result, and while decreaseTime
		// is on. Editor levels count whenever decreaseTime is on.
		if (!EditorLevel)
		{
			if (time > 0 && !isWin && !isFail && decreaseTime)
			{
				time += Time.deltaTime;
			}
		}
		else
		{
			if (decreaseTime)
			{
				time += Time.deltaTime;
			}
		}
		// The isFail check makes the time-out run once. The fail panel opens after one second.
		if(time <= 0 && !isFail) 
        {
			isFail = true;
            uiCtrl.ShowInfo("Time Out!");
            DOVirtual.DelayedCall(1,ShowFail);
			MasterAudio.PlaySound("TimeOut");
        }

		if (followCamera.nowFollowData.name == firstCameraViewName)
		{
			// Accumulates how long the player drives in first-person view, for the in-game mission
			// to use.
			ingameMission.firstCameraKeepTime += Time.deltaTime;
		}

		if (isFreeMode)
        {
            // In free mode with no fuel left, velocity is zeroed every frame. The rigidbody is
            // looked up lazily once and then cached.
            if (forceToZeroSpeedWithEmptyOil)
            {
                if (Main.Sington().GetUserData().gameOil <= 0)
                {
                    if (userCarRigidbody == null)
                    {
                        userCarRigidbody = userCar.GetComponent<Rigidbody>();
                    }
                    userCarRigidbody.velocity = Vector3.zero;
                }
            }
        }

        if (busRoadInfo != null)
        {
            uiCtrl.UpdatePeopleCountInfo(busRoadInfo.PeopleInfoStr);
        }
	}

    /// <summary>
    /// Freezes play with scale 0. Clearing HaveFreeModeStartPosition makes the next free-mode entry
    /// rebuild its start from the level.
    /// </summary>
    void ShowFail()
	{
		MasterAudio.StopAllPlaylists();
		isFail = true;
		ShowAD();
		TimeManager.scale = 0;
		uiCtrl.OpenFail();

		PlayerPrefs.SetInt("HaveFreeModeStartPosition",0);
    }

	/// <summary>
	/// Slows play to half speed. After 2 seconds, mission mode shows the fail panel and free mode
	/// goes to the result panel.
	/// </summary>
	void ShowOutSideOver()
	{
		TimeManager.scale = 0.5f;
		uiCtrl.ShowInfo("Accident!");
        if (!isFreeMode)
        {
            DOVirtual.DelayedCall(2, ShowFail);
        }
        else
        {
            DOVirtual.DelayedCall(2, ExitMission);
        }
		MasterAudio.PlaySound("TimeOut");
	}

	void MissionComplete(NotificationCenter.Notification note)
	{
		// isWin must be set before CarControl is cleared, because the setter then refuses any
		// later attempt to turn control back on.
		isWin = true;
		CarControl = false;
		TimeManager.scale = 0.5f;
		
		MasterAudio.StopAllPlaylists();
		MasterAudio.PlaySound("LevelComplete");

		DOVirtual.DelayedCall(2, ShowWinUI);
    }

    /// <summary>
    /// Set in ShowWinUIRatemeCallBack and read by SuccessGetAdditionRewoard; both stay 0 when no
    /// new stars were earned.
    /// </summary>
    private int bonue;
    private int getnewstart;
    public float testtime;
    /// <summary>
    /// Only mission mode pays normalCheckPointReward here; both modes play the sound and show the
    /// money tween.
    /// </summary>
    public void TriggerCheckPoint(NotificationCenter.Notification note)
    {
        if (!isFreeMode)
        {
            Main.Sington().GetUserData().money += Main.Sington().GetUserData().normalCheckPointReward;
		}


		MasterAudio.PlaySound("Buy");

        moneyTween.SetShow();
        moneyTween.Show();
	}

	/// <summary>
	/// Hands this object and the method name "QuitFreeMode" to the confirm window.
	/// </summary>
	public void QuitFreeModeWithConfirm()
	{
		InfoWindowsCtrl.AddInfo(this.gameObject,"Are you sure you want to exit this mode?","QuitFreeMode");
	}

    /// <summary>
    /// Closes the pause panel if it is open, slows play, removes control and shows the win flow
    /// after 2 seconds. isWin is not set on this path.
    /// </summary>
    public void QuitFreeMode()
    {
		if (uiCtrl.pause.gameObject.activeSelf)
		{
			uiCtrl.ClosePause();
		}

        TimeManager.scale = 0.5f;
        CarControl = false;

        MasterAudio.StopAllPlaylists();

        DOVirtual.DelayedCall(2, ShowWinUI);
    }

	/// <summary>
	/// Restores the camera whose index was last saved under "NowCamera".
	/// </summary>
	public void ResetCamera()
	{
		followCamera.ChangeCameraByName(cameraList[PlayerPrefs.GetInt("NowCamera")],true);
	}

	/// <summary>
	/// Uses a fade only when the selected camera is the first-person one; otherwise it cuts.
	/// </summary>
	public void ChangeGetOnBusCamera()
	{
		if (cameraList[nowCameraIndex] == firstCameraViewName)
		{
			followCamera.ChangeCameraByNameWithFade("GetOnBus",0.5f, 0);
		}
		else
		{
			followCamera.ChangeCameraByName("GetOnBus",true);
		}
	}
	
	/// <summary>
	/// Ignored while the car cannot be controlled. The index wraps; with 3 cameras, 2 goes to 0.
	/// </summary>
	public void CameraNextChange()
	{
		if (!userCar.canControl)
		{
			return;
		}

		nowCameraIndex = nowCameraIndex + 1;
		if (nowCameraIndex == cameraList.Length)
		{
			nowCameraIndex = 0;
		}
		PlayerPrefs.SetInt("NowCamera", nowCameraIndex);
		
		if (cameraList[nowCameraIndex] == firstCameraViewName)
		{
			// The bus info UI is hidden in first-person view.
			UITween.HideTween("UIBusInfo");
		}
		else
		{
			UITween.ShowTween("UIBusInfo");
		}
		
		// The previous index is (index - 1 + Length) % Length, so index 0 of 3 checks 2. A fade is
		// used when entering or leaving first-person view; any other switch cuts.
		if(cameraList[(nowCameraIndex - 1 + cameraList.Length) % cameraList.Length] == firstCameraViewName || cameraList[nowCameraIndex] == firstCameraViewName)
		{
			followCamera.ChangeCameraByNameWithFade(cameraList[nowCameraIndex],0.5f, 0);
		}
		else
		{
			followCamera.ChangeCameraByName(cameraList[nowCameraIndex],true);
		}

	}

	/// <summary>
	/// Resets every camera button to normal, selects the pressed one and switches to the view named
	/// on it.
	/// </summary>
	public void ChangeCameraByName(GameObject buttontarget)
	{
		for (int i = 0; i < uiCtrl.cameraButtons.Length; i++)
		{
			uiCtrl.cameraButtons[i].ChangeToNormal();
		}
		nowCameraName = buttontarget.GetComponent<TwoStateButton>().buttonName;
		buttontarget.GetComponent<TwoStateButton>().ChangeToSelect();
		followCamera.ChangeCameraByName(nowCameraName,true);
	}

	/// <summary>
	/// Button slot 3 holds the back view. Its name is swapped to the far version, and if the near
	/// view is active it is re-applied at once. There must be at least four camera buttons.
	/// </summary>
	public void ChangeBackCameraFar()
	{
		uiCtrl.cameraButtons[3].GetComponent<TwoStateButton>().buttonName = "CarBack2";
		if (followCamera.nowFollowData.name == "CarBack")
		{
			this.ChangeCameraByName(uiCtrl.cameraButtons[3].gameObject);
		}
	}
	
	public void ChangeBackCameraNear()
	{
		uiCtrl.cameraButtons[3].GetComponent<TwoStateButton>().buttonName = "CarBack";
		
		if (followCamera.nowFollowData.name == "CarBack2")
		{
			this.ChangeCameraByName(uiCtrl.cameraButtons[3].gameObject);
		}
	}

	/// <summary>
	/// Sets the angle flag on the follow camera's CarBackCameraDeal; ChangeBackCameraAngle0 clears
	/// it.
	/// </summary>
	public void ChangeBackCameraAngle45()
	{
		followCamera.GetComponent<CarBackCameraDeal>().useAngel = true;
	}
	
	public void ChangeBackCameraAngle0()
	{
		if (followCamera != null)
		{
			followCamera.GetComponent<CarBackCameraDeal>().useAngel = false;
		}
	}

    /// <summary>
    /// Editor test: uses testtime as the result time and opens the win UI directly.
    /// </summary>
    [ContextMenu("MissionComplete")]
    public void TestMissionComplete()
    {
        time = testtime;
        ShowWinUI();
    }

    /// <summary>
    /// The callback builds the panel first; only then is the game frozen with scale 0.
    /// </summary>
    void ShowWinUI()
    {
		ShowWinUIRatemeCallBack();
        TimeManager.scale = 0;
    }

    /// <summary>
    /// Stores the free-mode pose, shows an ad and opens the win panel with its parts hidden. The
    /// free-mode reward is triggers times the checkpoint reward, for example 5 × 200 = 1000. That
    /// branch returns early and skips star scoring.
    /// </summary>
    void ShowWinUIRatemeCallBack()
    {
		StorePosition();

		ShowAD();
        uiCtrl.OpenWin();
        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");

		if (isFreeMode)
        {
            int checkPointTriggerCount = FreeModeCheckPointManager.single.triggerInCount;

            uiCtrl.SetWinInfo(checkPointTriggerCount * Main.Sington().GetUserData().freeModeCheckPointReward, 0, "x" + checkPointTriggerCount + ",x" + Main.Sington().GetUserData().freeModeCheckPointReward, "x" + checkPointTriggerCount + ",x" + Main.Sington().GetUserData().freeModeCheckPointReward, 0);
            ShowWinInfoMenu();
            return;
        }



        // Each threshold beaten adds a star and 0.3 to the multiplier. With g1st 120, g2st 90,
        // g3st 60: a time of 50 gives 3 stars and 1.9, and a time of 100 gives 1 star and 1.3.
        int star = 0;
		// The last level has no next level to unlock.
		if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1) != null)
		{
			Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1).isunlock = true;
		}
		Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).isLevelCompleted = true;
		float timePretageper= 1f;
		GameDataEditor.GDELevelDataData levelData = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel);

		if(time < levelData.g1st)
		{
			timePretageper += 0.3f;
			UITween.ShowTween("Star1");
			star++;
			levelData.mission1Completed = true;
		}
		if(time < levelData.g2st)
		{
			UITween.ShowTween("Star2");
			timePretageper += 0.3f;
			star ++;
			levelData.mission2Completed = true;
        }
		if(time < levelData.g3st)
		{
			UITween.ShowTween("Star3");
			timePretageper += 0.3f;
			star ++;
			levelData.mission3Completed = true;
        }

        // Pays only for stars above the saved best. For example, a saved 1, a new 3 and money 200
        // give getnewstart 2 and bonue 400.
        if (star > levelData.nowStars)
        {
            getnewstart = star - levelData.nowStars;
            bonue = (star - levelData.nowStars) * levelData.money;
            levelData.nowStars = star;
        }
			
		// busRoadInfo is used without a null check and is assigned only in the mission branch of
		// Start.
		uiCtrl.SetRewardInfo(Main.Sington().GetNowLevelData(level).money, getnewstart,0, (int)time,0, busRoadInfo.totalMissionPeopleCount, timePretageper, getnewstart != 0);
    }

	public void ShowRateOver()
	{
		// After the rate handler completes, the "RateOver" tween is targeted; the next buttons are
		// then set.
		RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString (),
			() => {
				UITween.SetTweenTarget("RateOver");
				});

		SetNextButton();
	}

	/// <summary>
	/// The ad shows only when the pause panel was not open. The result uses the free-mode
	/// checkpoint count and reward.
	/// </summary>
	public void ExitMission()
	{
		if(!uiCtrl.pause.activeSelf)
		{
			SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
		}
		uiCtrl.ClosePause();
		uiCtrl.OpenResult();

		MasterAudio.StopAllPlaylists();
		MasterAudio.PlaySound("LevelComplete");

		uiCtrl.SetCareerRewardInfo(FreeModeCheckPointManager.single.triggerInCount, Main.Sington().GetUserData().freeModeCheckPointReward,0, 0, 2, FreeModeCheckPointManager.single.triggerInCount != 0);
    }
        

	/// <summary>
	/// Hides next and level select in favour of the garage when the first garage tip is pending and
	/// the purchase button check passes. Otherwise, unclaimed level reward items leave only level
	/// select. In any other case the buttons stay as they are.
	/// </summary>
	public void SetNextButton()
	{
        GameDataEditor.GDELevelDataData tempLevelData = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel);
        if (PlayerPrefs.GetInt("ShowGarageTip1", 0) < 1 && FirstPurchaseSingleton.instance.CheckButtonState())
        {
            uiCtrl.nextlevelButton.SetActive(false);
            uiCtrl.levelSelectButton.SetActive(false);

            uiCtrl.garageButton.SetActive(true);
        }
        else if (tempLevelData.levelRewardItems.Count > 0 && !tempLevelData.hadRewarded)
        {
            uiCtrl.nextlevelButton.SetActive(false);
            uiCtrl.levelSelectButton.SetActive(true);
            uiCtrl.garageButton.SetActive(false);
        }
	}

    [ContextMenu("ShowWinInfoMenu")]
    public void ShowWinInfoMenu()
    {
        UITween.ShowTween("winOver");
        if (!isFreeMode)
        {
			// Mission mode waits half a second and lets the rate handler finish before showing the
			// buttons; free mode shows them at once.
			DOVirtual.DelayedCall(0.5f, 
				()=>{
					RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(),ShowWinInfoMenuButton);
				});
        }
        else
        {
            ShowWinInfoMenuButton();
        }
    }

    public void ShowWinInfoMenuButton()
    {
        UITween.ShowTween("winOverButton");
    }

    /// <summary>
    /// Hides the used button, pays bonusReward and rebuilds the win info with the people reward
    /// doubled: 10 people × 100 × 2 = 2000. The floating text shows the undoubled 1000.
    /// </summary>
    public void SuccessGetAdditionRewoard(GameObject rewardButton)
    {
        if (rewardButton != null)
        {
            rewardButton.gameObject.SetActive(false);
        }

        GetVideoRew(bonusReward);
        uiCtrl.SetWinInfo(this.bonue, (int)time * Main.Sington().GetNowLevelData(level).exmoney * 1, "x" + getnewstart + ",x" + Main.Sington().GetNowLevelData(level).money, "x" + (int)time + ",x" + Main.Sington().GetNowLevelData(level).exmoney * 1,
                            busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople * 2);
        uiCtrl.SetGoodInfo(busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople * 2, "x" + busRoadInfo.totalMissionPeopleCount.ToString() + ",x" + peopleRewardOnePeople * 2);

        RewordText.text = (busRoadInfo.totalMissionPeopleCount * peopleRewardOnePeople).ToString();
        RewordText.gameObject.SetActive(true);

        UITween.SetTweenShow("RewardTextAnimation");
        UITween.ShowTween("RewardTextAnimation");
		MasterAudio.PlaySound("Buy");
    }
	    

    public void GetVideoRew(int count)
    {
        Main.Sington().GetUserData().money += count;
		MasterAudio.PlaySound("Buy");

    }

    /// <summary>
    /// Filled once on first use; while a search finds none, each call searches again.
    /// </summary>
    List<CnControls.DpadInputHelper> controlInputHelper = new List<CnControls.DpadInputHelper>();
    public void CheckControlInputHelpers(bool flag)
    {
        if(controlInputHelper.Count == 0)
        {
            controlInputHelper.AddRange(FindObjectsOfType<CnControls.DpadInputHelper>());
        }
        for(int i = 0; i < controlInputHelper.Count; i++)
        {
            controlInputHelper[i].enabled = flag;
        }
    }

	/// <summary>
	/// Ignored while the car cannot be controlled. Freezes play and disables the dpad helpers so
	/// that held input is dropped.
	/// </summary>
	public void ShowPause()
	{
		if (!userCar.canControl)
		{
			return;
		}
		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
		TimeManager.scale = 0;
		uiCtrl.OpenPause();

		CheckControlInputHelpers(false);
    }

	/// <summary>
	/// Undoes ShowPause: normal speed, panel closed, helpers re-enabled.
	/// </summary>
	public void HidePause()
	{
		TimeManager.scale = 1;
		uiCtrl.ClosePause();
        CheckControlInputHelpers(true);
    }


	/// <summary>
	/// Marks the mission star as won, shows its success text and refreshes the star display;
	/// FailInGameMission does the reverse.
	/// </summary>
	public void CompleteInGameMission(int index)
	{
		ingameMission.OpenStar(index);
		uiCtrl.ShowMissionInfo(ingameMission.SucceedInfo(index), true);
        ingameMission.FreashStars();
	}

	public void FailInGameMission(int index)
	{
		ingameMission.CloseStar(index);
		uiCtrl.ShowMissionInfo(ingameMission.FailInfo(index), false);
        ingameMission.FreashStars();
    }

    /// <summary>
    /// Scale is reset to 1 before loading, because the result and pause paths leave it at 0 or 0.5.
    /// </summary>
    public void OnMenu()
    {
		StorePosition();
		TimeManager.scale = 1f;
		
		Loading.LoadScene("Cover","Loading");
	}

	public void OnGarage()
	{
		TimeManager.scale = 1f;
		Loading.LoadScene("Garage","Loading");
	}

	public void OnLevelSelect()
	{
        PlayerPrefs.SetInt(isOpenMenue, 1);
		TimeManager.scale = 1f;
		Loading.LoadScene("Garage", "Loading");
	}

    public void OnReset()
    {
		StorePosition();
		TimeManager.scale = 1f;
		Loading.LoadScene(Application.loadedLevelName,"Loading");
    }

    /// <summary>
    /// When there is no next level it goes to the garage; otherwise it advances nowlevel and
    /// reloads this scene.
    /// </summary>
    public void OnNextLevel()
	{
		StorePosition();
		TimeManager.scale = 1f;
		if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
		{
			Loading.LoadScene("Garage","Loading");
		}
		else
		{
			Main.Sington().GetUserData().nowlevel += 1;
			Loading.LoadScene(Application.loadedLevelName,"Loading");
		}
	}

	/// <summary>
	/// Kills tweens with the id "ToggleSkipButton". Hiding always applies; showing applies only
	/// past forbiddenSkipLevelCount.
	/// </summary>
	public void ToggleSkipButton(bool flag)
	{
		DOTween.Kill("ToggleSkipButton");
		if (uiCtrl.skipWalkingAnimationButton != null)
		{
			if (!flag)
			{
				uiCtrl.skipWalkingAnimationButton.gameObject.SetActive(flag);
			}
			else
			{
				if (level > Main.Sington().GetUserData().forbiddenSkipLevelCount)
				{
					uiCtrl.skipWalkingAnimationButton.gameObject.SetActive(flag);
				}
			}
		}
	}

	/// <summary>
	/// A null callback keeps the one set earlier.
	/// </summary>
	public void ToggleOpenDoor(bool flag, UnityAction backAction = null)
	{
		openDoorButton.gameObject.SetActive(flag);
		if (backAction != null)
		{
			openDoorBackAction = backAction;
		}
	}

	/// <summary>
	/// The door sound plays only when a callback exists. The callback is kept after the call, and
	/// parentAction runs whenever it is set.
	/// </summary>
	public void OpenDoorClicked()
	{
		ToggleOpenDoor(false);
		if (openDoorBackAction != null)
		{
			openDoorBackAction();
			MasterAudio.PlaySound("door");
		}
		if (parentAction != null)
		{
			parentAction();
		}
	}

	UnityAction openDoorBackAction;
	public UnityAction parentAction;
	public UnityAction closeBackAction;

	/// <summary>
	/// Same pattern as ToggleOpenDoor: null keeps the earlier close callback.
	/// </summary>
	public void ToggleCloseButton(bool flag, UnityAction backaction = null)
	{
		closeDoorButton.gameObject.SetActive(flag);
		if (backaction != null)
		{
			closeBackAction = backaction;
		}
	}

	public void CloseButtonCliced()
	{
		if (closeBackAction != null)
		{
			closeBackAction();
			MasterAudio.PlaySound("door");
		}
		ToggleCloseButton(false);
	}


	/// <summary>
	/// The bus boarding skip takes priority; otherwise a running school animation is skipped.
	/// Either one runs behind the black effect.
	/// </summary>
	public void SkipWalk()
	{
		ToggleSkipButton(false);
		if (busRoadInfo != null && busRoadInfo.checkFinishActionFlag)
		{
			LPHintInfo.HintInfoManage.PlayBlackEffect(busRoadInfo.SkipWalk);
		}
		else
		if (finishSchoolAnimationManager != null && finishSchoolAnimationManager.isPlay)
		{
			LPHintInfo.HintInfoManage.PlayBlackEffect(finishSchoolAnimationManager.SkipAnimation);
		}
	}

	List<CnControls.DpadAxis> dpadAxis = new List<CnControls.DpadAxis>();

	/// <summary>
	/// The getter reads userCar directly. The setter ignores true after a win or fail but still
	/// applies false. The controls stay hidden until the engine has started. Any finger still held
	/// on a dpad is released so that input does not stay stuck.
	/// </summary>
	public bool CarControl
	{
		get
		{
			return userCar.canControl;
		}
		
		set
		{
			if (isFail || isWin)
			{
				if (value)
				{
					return;
				}
			}
			if (userCar != null)
			{
				userCar.canControl = value;
			}

			if (controlRoot != null)
			{
				controlRoot.gameObject.SetActive(value && enginIsStart);
				if (dpadAxis.Count == 0)
				{
					dpadAxis.AddRange(controlRoot.GetComponentsInChildren<CnControls.DpadAxis>(true));
				}
				for (int i = 0; i < dpadAxis.Count; i++)
				{
					if (dpadAxis[i].LastFingerId != -1)
					{
						dpadAxis[i].TryRelease(dpadAxis[i].LastFingerId);
					}
				}
			}
		}
	}

	public void ToggleFinishSchoolAnimation(Transform schoolPoint)
	{
	}

	/// <summary>
	/// The button is locked at once. After enginTweenTime seconds, time counting starts, the button
	/// is hidden and control is granted.
	/// </summary>
	public void EngineClicked()
	{
		enginIsStart = true;
		enginButton.GetComponent<Button>().interactable = false;
		UITween.ShowTween("EnginStart");
		MasterAudio.PlaySound("EnginStart");
		DOVirtual.DelayedCall(enginTweenTime,()=>{
			decreaseTime = true;
			enginButton.gameObject.SetActive(false);
			CarControl = true;
		});
	}

	/// <summary>
	/// Before the engine starts, time counting is stopped, NPCs and the engine button are shown,
	/// and control is removed.
	/// </summary>
	public void ShowEnginStart()
	{
		if (!enginIsStart)
		{
			decreaseTime = false;
			npcRoot.SetActive(true);
			enginButton.gameObject.SetActive(true);
			CarControl = false;
		}
	}
}
