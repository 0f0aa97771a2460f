/*
 * Moves a character along a set of transforms to get on or off, or to walk straight ahead, while
 * switching animator states and sometimes playing a greeting or farewell sound. Callers start a
 * walk through the WalkToTarget overloads, which set walkingState, walkPoints, nowPoint and an
 * optional delay. Update counts the delay down, then steers toward walkPoints[nowPoint] and keeps
 * the feet on the ground through GetGroundPosition. It moves to the next point inside
 * thresholdValue and calls FinishWalk after the last, which places or tweens the character and
 * resets walkingState to None. CustomTypeConfig pairs each GarageState with a button and tween
 * ids; ChangeToState sorts them into show and hide lists for ThreeStateButton and UITween.
 */
using UnityEngine;
using DG.Tweening;
using milaTor.Widget;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

public class DancePeople : MonoBehaviour {

    /// <summary>
    /// Filled from the GameObject's name by FreshName, which runs from the inspector context menu.
    /// </summary>
    public string name = string.Empty;

    public int doorIndex;

    /// <summary>
    /// Path of the current walk; Update steers toward walkPoints[nowPoint] and finishes when
    /// nowPoint reaches the array length.
    /// </summary>
    public Transform[] walkPoints;
   
    public int nowPoint;

    /// <summary>
    /// Set when a walk starts and cleared in FinishWalk; movement in Update is gated by
    /// walkingState and delayTime, not by this flag.
    /// </summary>
    public bool walkToTarget;

	/// <summary>
	/// Wait before a queued walk starts, counted down in Update at SpeedScale times real time; when
	/// it crosses zero the walk is restarted with no delay.
	/// </summary>
	public float delayTime ;


    public float walktime;


    /// <summary>
    /// Ground point the height is pulled toward this frame; FinishWalk also uses it for the final
    /// landing spot.
    /// </summary>
    public Vector3 newTargetPosition;

    /// <summary>
    /// Ground sampled detectAdvanceTime seconds of walking ahead, so a rise is climbed before the
    /// character reaches it.
    /// </summary>
    public Vector3 forwardTargetPoisiton;

    /// <summary>
    /// Horizontal offset from the current target point, with y zeroed so height never affects
    /// arrival.
    /// </summary>
    public Vector3 currentDistanceVector;

    public LayerMask groundLayer;

    public string idleStateName = "IdleStand";

    public string idleWalkStateName = "IdleWalk";


    public string idleVehicleHitStateName = "VehicleHit";

    public string seatIdleStateName = "Seated";

    public string uphillWalkStateName = "UphillWalk";

    /// <summary>
    /// Vertical speed: WalkForward moves 4 times this per second, GetOn and GetOff clamp to 2 times
    /// it, and 0.05 times it is WalkForward's dead band.
    /// </summary>
    public float walkUpSpeed = 0.5f;

	public float walkRotationSpeed = 300;

    /// <summary>
    /// Look-ahead time; with walkForwardSpeed 1 and 0.5 here the ground is probed 0.5 units ahead,
    /// and only while more than 0.5 units from the target.
    /// </summary>
    public float detectAdvanceTime = 0.5f;

    public int groundDetectOffset = 1;

	public float walkForwardSpeed = 1;

    /// <summary>
    /// Horizontal distance under which the current point counts as reached.
    /// </summary>
    public float thresholdValue = 0.5f;

    /// <summary>
    /// Passed to FinishWalk at the end of GetOn; FinishWalk60's GetOff value below tweens the final
    /// pose.
    /// </summary>
    public float finishGetOnTweenTime = 0.3f;

    public float finishGetOffTweenTime = 1f;

    public bool isOver = false;

    /// <summary>
    /// MasterAudio sound names; one entry is picked at random per play.
    /// </summary>
    public string[] helloAudio;
    public string[] byeAudio;

    [SerializeField]
    private float _speedScale = 1;
	/// <summary>
	/// Negative values are clamped to 0, which also freezes walking and the delay countdown.
	/// </summary>
	public float SpeedScale {

		get{ return _speedScale;}
		set{ 

			if (value < 0) {
				value = 0;
			}
			_speedScale = value;
			// Adds ±5% jitter, so a scale of 1 gives an animator speed between 0.95 and 1.05.
			danceAnimator.speed = _speedScale*Random.Range (0.95f, 1.05f);
		}
	}
    [ContextMenu("FreshName")]
    public void FreshName()
    {
        name = gameObject.name;
    }
    /// <summary>
    /// Caches the Animator and fetches it again if the cached one is missing or sits on another
    /// GameObject. Unity's overloaded == makes a destroyed component compare equal to null, which
    /// the log lines report.
    /// </summary>
    public Animator danceAnimator
    {
        get
        {
            if(this == null)
            {
                Debug.LogError("Null This Pointer " + Time.realtimeSinceStartup);
            }else if(gameObject == null)
            {
                Debug.LogError("Null GameObject " + Time.realtimeSinceStartup);
            }

            if (_animator == null || _animator.gameObject != gameObject)
            {
                _animator = gameObject.GetComponent<Animator>();
            }
            return _animator;
        }
    }
    public Animator _animator;
	// Use this for initialization
	void Start ()
	{
		PlayIdle();
        // Runs the serialized value through the setter so the clamp and animator speed are applied
        // at start.
        SpeedScale = _speedScale;
	}

	void PlayDance() {

		// Layer -1 with a random normalized start between 0 and 0.9, so several dancers start out
		// of phase.
		danceAnimator.Play("dance",-1,Random.Range(0,0.9f));
	}
    /// <summary>
    /// None means idle; GetOn and GetOff follow walkPoints; WalkForward moves straight along the
    /// transform's forward.
    /// </summary>
    public enum WalkingState
    {
        None = 0,
        GetOn = 1,
        GetOff = 2,
        WalkForward = 3,
        onVehicle = 4,

    }
    /// <summary>
    /// Last state other than None, recorded before walkingState changes.
    /// </summary>
    public WalkingState preWalkingState;
    public WalkingState walkingState = WalkingState.None;
    public float playAudioRate = 0.4f;
    /// <summary>
    /// Compared each frame with preInBusState by CheckRandomPlayAudio to detect entering or
    /// leaving.
    /// </summary>
    public bool inBusSpace = false;
    bool preInBusState;
    public void PlayIdle(float crossFadeTime = 0)
    {
        PlayAnimation(idleStateName, crossFadeTime);
    }
    public void PlaySeated(float crossFadeTime=0)
    {
        PlayAnimation(seatIdleStateName, crossFadeTime);
    }

    public void PlayVechileHit(float crossFadeTime = 0)
    {
        PlayAnimation(idleVehicleHitStateName, crossFadeTime);
    }
  
    public void PlayWalk() {
        // Uses the literal state "IdleWalk" with a 0.1 crossfade rather than idleWalkStateName.
        danceAnimator.CrossFade("IdleWalk",0.1f);
    }
    
    /// <summary>
    /// A crossFadeTime of zero or less switches state at once; a positive one blends over that many
    /// seconds.
    /// </summary>
    public void PlayAnimation(string stateName,float crossFadeTime = 0)
    {
        if (crossFadeTime <= 0)
        {
            danceAnimator.Play(stateName);
        }
        else
        {
            danceAnimator.CrossFade(stateName, crossFadeTime);
        }
    }
    /// <summary>
    /// Starts walking at once with no delay. The points array is kept by reference, not copied.
    /// </summary>
    public void WalkToTarget(Transform[] points,bool getInFlag)
    {
        walkingState =  getInFlag?WalkingState.GetOn:WalkingState.GetOff;
		if (walkingState == WalkingState.GetOff) {

			int randomVaule = 40;
			if (Random.Range (0, 100) < randomVaule) {
			}
		}

        walkPoints = points;
        walkToTarget = true;
        PlayWalk();
        // A positive local x relative to the last point puts the character on that point's right
        // side; it then heads for the second-last point, so with five points it walks to index 3
        // then 4. This branch needs at least two points.
        if (walkPoints[walkPoints.Length - 1].InverseTransformPoint(transform.position).x > 0)
        {
            nowPoint = walkPoints.Length - 2;
        }
        else
        {
            // Otherwise the character snaps to the first point's x and z, keeps its own height,
            // then drops onto whatever a downward ray hits, and walks from the first point.
            nowPoint = 0;
            transform.position = new Vector3(walkPoints[0].position.x, transform.position.y, walkPoints[0].position.z);
            RaycastHit info;
            if(Physics.Raycast( transform.position, -transform.up, out info))
            {
                transform.position = info.point;
            }
        }
    }
    /// <summary>
    /// Copies into a new list because the List overload removes skipped entries from the list it
    /// receives.
    /// </summary>
    public void WalkToTarget(Transform[] points, WalkingState targetWalk, float targetDelayTime = 0,int skipPointCount=-1)
    {
        List<Transform> newPoints = new List<Transform>();
        newPoints.AddRange(points);
        WalkToTarget(newPoints, targetWalk, targetDelayTime, skipPointCount);

    }
    public void WalkToTarget(List<Transform> points, WalkingState targetWalk, float targetDelayTime = 0, int skipPointCount = -1)
    {
       // preWalkingState changes only when the state changes, so the restart from Update after a
       // delay keeps the earlier record.
       if(walkingState != targetWalk)
        {
            preWalkingState = walkingState;
            walkingState = targetWalk;
        }
        delayTime = targetDelayTime;
        nowPoint = 0;
        // skipPointCount -1 means no skip. Otherwise it becomes count-1, clamped to a valid index:
        // with four points and 2, the character is placed at points[1], one entry is removed, and
        // the walk starts there. A skip on an empty list has no valid index.
        if (skipPointCount >= 0)
        {
            skipPointCount = Mathf.Clamp(skipPointCount - 1, 0, points.Count - 1);
            transform.position = points[skipPointCount].position;
            transform.rotation = points[skipPointCount].rotation;
        }
        for(int i=0;points.Count>0 && i<skipPointCount;i++)
        {
            points.RemoveAt(0);
        }
        walkPoints = points.ToArray();
        // With a positive delay, walking and its animation wait; Update calls WalkToTarget again
        // when the delay runs out.
        if (targetDelayTime <= 0)
        {
            walkToTarget = true;
            PlayWalk();
        }

    }

    public void PlayByeAudio() //I am out!
    {
        // Chance is playAudioRate, so 0.4 plays a farewell about 40% of the time; a null or empty
        // list plays nothing.
        if (UnityEngine.Random.Range(0f, 1f) < playAudioRate && byeAudio != null && byeAudio.Length > 0)
        {
            string audioName = byeAudio[UnityEngine.Random.Range(0, byeAudio.Length)];
            DarkTonic.MasterAudio.MasterAudio.PlaySound(audioName);
        }
    }

    public void PlayHelloWithRandom() //I am on 
    {
        if (UnityEngine.Random.Range(0f, 1f) < playAudioRate && helloAudio != null && helloAudio.Length >0 )
        {
            string audioName = helloAudio[UnityEngine.Random.Range(0, helloAudio.Length)];
            DarkTonic.MasterAudio.MasterAudio.PlaySound(audioName);
        }
    }
	/// <summary>
	/// Order each frame: audio check, delay countdown, the WalkForward branch, which returns early,
	/// then GetOn or GetOff path following.
	/// </summary>
	void Update () {

        CheckRandomPlayAudio();
		if (walkingState != WalkingState.None && delayTime > 0) {

			delayTime -= Time.deltaTime*SpeedScale;

			if (delayTime <= 0) {
				WalkToTarget (walkPoints, walkingState);
			}
		}

		if ( walkingState==WalkingState.WalkForward 
            && delayTime<=0 ) {
			// Snaps the forward step to the ground. If the ground differs by more than
			// walkUpSpeed*0.05, the height eases instead: at walkUpSpeed 0.5 the band is 0.025 and
			// the rate 2 units per second.
			Vector3 newPosition =  transform.position+transform.forward*walkForwardSpeed*SpeedScale*Time.deltaTime;
			newPosition = GetGroundPosition (newPosition);
            if (transform.position.y > newPosition.y + walkUpSpeed * 0.05f)
            {
                newPosition.y = transform.position.y;
                newPosition.y += -4*walkUpSpeed * (Time.deltaTime);
            }
            else if (transform.position.y < newPosition.y - walkUpSpeed * 0.05f)
            {
                newPosition.y = transform.position.y;
                newPosition.y += 4*walkUpSpeed * (Time.deltaTime);
            }
			transform.position = newPosition;
			return;
		}

        if ((walkingState == WalkingState.GetOn || walkingState == WalkingState.GetOff) && delayTime <= 0)
        {
            // Setting forward toward the target only finds the yaw; the saved rotation is restored
            // so RotateTowards turns from the real pose, at most 300 degrees per second.
            Quaternion savedRotation = transform.rotation;

            transform.forward = walkPoints[nowPoint].position - transform.position;
            Vector3 targetRotation = new Vector3(0, transform.eulerAngles.y, 0);
            transform.rotation = savedRotation;
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetRotation), 300 * Time.deltaTime);

            transform.Translate(0, 0, walkForwardSpeed * SpeedScale * Time.deltaTime);

            currentDistanceVector = transform.position - walkPoints[nowPoint].position;
            currentDistanceVector.y = 0;
            // Far from the target, the higher of the current and look-ahead ground is used so
            // climbs start early; near it, the target's own ground is used.
            if (currentDistanceVector.magnitude > walkForwardSpeed * detectAdvanceTime)
            {
                newTargetPosition = GetGroundPosition(transform.position);
                forwardTargetPoisiton = GetGroundPosition(transform.position + transform.forward * walkForwardSpeed * detectAdvanceTime);
                if (forwardTargetPoisiton.y > newTargetPosition.y)
                {
                    newTargetPosition.y = forwardTargetPoisiton.y;
                }
            }
            else
            {
                newTargetPosition = GetGroundPosition(walkPoints[nowPoint].position);
            }
            
            
            // Height change is capped at 2*walkUpSpeed*deltaTime; at 0.5 and 60 fps that is about
            // 0.017 units per frame.
            float newHeight = Mathf.Clamp(newTargetPosition.y - transform.position.y, -2 * walkUpSpeed * Time.deltaTime, 2 * walkUpSpeed * Time.deltaTime);
            transform.Translate(0, newHeight, 0);

            currentDistanceVector = transform.position - walkPoints[nowPoint].position;
            currentDistanceVector.y = 0;

			if (currentDistanceVector.magnitude < thresholdValue) {
                if (walkingState == WalkingState.GetOn)
                {
                    // Checks the point just reached, so a point named like the uphill state
                    // switches the animation for the next segment.
                    CheckUpHillWalkState(walkPoints[nowPoint]);
                    nowPoint++;
                    if (nowPoint == walkPoints.Length)
                    {
                        FinishWalk(finishGetOnTweenTime);
                    }
                }
                else
                {
                    nowPoint++;
                    if (nowPoint == walkPoints.Length)
                    {
                        FinishWalk(finishGetOffTweenTime);
                    }
                }
			}
		}
	}
    /// <summary>
    /// Plays a greeting once when inBusSpace turns true during GetOn, and a farewell when it turns
    /// false during GetOff. preInBusState updates only on those transitions, so other flips wait
    /// for the matching state.
    /// </summary>
    void CheckRandomPlayAudio()
    {

        if (walkingState == WalkingState.GetOn)
        {
            if (inBusSpace != preInBusState)
            {
                if (preInBusState == false)
                {
                    preInBusState = inBusSpace;
                    PlayHelloWithRandom();
                }
            }
        }
        else if (walkingState == WalkingState.GetOff)
        {
            if (inBusSpace != preInBusState)
            {

                if (preInBusState == true)
                {
                    preInBusState = inBusSpace;
                    PlayByeAudio();
                }
            }
        }
    }
    public Vector3 GetGroundPosition(Vector3 sourcePosition)
    {
        // The LayerMask is passed as its int bit mask.
        return SetGroundPosition.GetGroundPosition(sourcePosition, groundDetectOffset, (int)groundLayer);
    }
    /// <summary>
    /// Always plays a greeting when helloAudio has entries, with no chance roll.
    /// </summary>
    public void HandUp()
    {
        danceAnimator.CrossFade("HandUp", 0.1f);
        if (helloAudio != null && helloAudio.Length > 0)
        {
            string audioName = helloAudio[UnityEngine.Random.Range(0, helloAudio.Length)];
            DarkTonic.MasterAudio.MasterAudio.PlaySound(audioName);
        }
    }

    public void WalkToForward()
    {
        // Leaves delayTime alone, so forward movement starts only once it is zero or less.
        walkingState = WalkingState.WalkForward;
        PlayWalk();
    }
    public void RecoverWalkFinishAnimaition()
    {
        
        // Returns to idle without moving the character or updating preWalkingState.
        walkingState = WalkingState.None;
        PlayIdle();
    }
    /// <summary>
    /// Needs a non-empty walkPoints. GetOn seats the character, or deactivates it when
    /// seatIdleStateName is empty, and snaps to the last point only when tweenTime is zero or less.
    /// GetOff snaps or tweens there and blends to idle. The state then becomes None, which stops
    /// Update's steering.
    /// </summary>
    public void FinishWalk(float tweenTime = 0)
    {
        walkToTarget = false;
        // A nowPoint equal to the length marks the path as done.
        nowPoint = walkPoints.Length;
        if (walkingState != WalkingState.None)
        {
            preWalkingState = walkingState;
        }

        if (walkingState == WalkingState.GetOn)
        {
            if (string.IsNullOrEmpty(seatIdleStateName))
            {
                gameObject.SetActive(false);
            }
            else
            {
                PlayAnimation(seatIdleStateName, tweenTime);
            }

            if (tweenTime <= 0)
            {
                transform.rotation = walkPoints[walkPoints.Length - 1].rotation;
                newTargetPosition = GetGroundPosition(walkPoints[walkPoints.Length - 1].position);
                transform.position = newTargetPosition;
                
            }
        }
        else if (walkingState == WalkingState.GetOff)
        {
            if (tweenTime <= 0)
            {
                transform.rotation = walkPoints[walkPoints.Length - 1].rotation;
                newTargetPosition = GetGroundPosition(walkPoints[walkPoints.Length - 1].position);
                transform.position = newTargetPosition;
                
            }
            else
            {
                // SetUpdate(false) makes the DOTween tweens follow scaled time, so Time.timeScale
                // affects them.
                transform.DORotate(walkPoints[walkPoints.Length - 1].rotation.eulerAngles, tweenTime).SetUpdate(false);
                newTargetPosition = GetGroundPosition(walkPoints[walkPoints.Length - 1].position);
                transform.DOMove(newTargetPosition, tweenTime).SetUpdate(false);
            }
            PlayIdle(tweenTime);
        }


        // With a tween running, this is measured before the tween moves the character.
        currentDistanceVector = transform.position - walkPoints[walkPoints.Length - 1].position;
        currentDistanceVector.y = 0;
        walkingState = WalkingState.None;
        
    }
    public void SkipWalk()
    {
        // A negative delay keeps Update from restarting the walk after it is finished.
        delayTime = -1;
        FinishWalk(0);
        FinishWalk(0.5f);
    }
    /// <summary>
    /// Adds the horizontal distance from startPosition to the first point, then the full 3D
    /// distance between consecutive points, and divides by walkForwardSpeed. A start 2 away and
    /// points 3 apart at speed 1 give 5 seconds. A null start counts 0, and SpeedScale is not used.
    /// </summary>
    public float CaculateWalkTime(Transform[] points, Transform startPosition)
    {
        float result = 0;
        float totalDistance = 0;
        Vector3 distanceVector = Vector3.zero;
        for (int i = 0; i < points.Length; i++)
        {
            if (i == 0)
            {
                if (startPosition != null)
                {
                    distanceVector = startPosition.position - points[i].position;
                    distanceVector.y = 0;
                }
                else
                {
                    distanceVector = Vector3.zero;
                }
            }
            else
            {
                distanceVector = points[i].position - points[i - 1].position;
            }

            totalDistance += distanceVector.magnitude;
        }

        result = totalDistance / walkForwardSpeed;

        return result;
    }
    /// <summary>
    /// 根据目标点计算路程
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public float GetDistanceOffset(Transform target)
    {
        // targetIndex is the first index holding target.
        targetDistance = 0;
        targetIndex = -1;
        Vector3 distance = Vector3.zero;
        for (int i = 0; i < walkPoints.Length; i++)
        {
            if(walkPoints[i]==target)
            {
                targetIndex = i;
                break;
            }
        }

        // Distance is positive for a target ahead of nowPoint, measured from the current position
        // then point to point on the horizontal plane. A target behind gives a negative sum. A
        // target not in the array leaves targetIndex at -1 and gives 0.
        if(nowPoint<=targetIndex)
        {

            // Ahead case: nowPoint 1, target 3, 2 units from point 1 and segments of 4 and 5 give
            // 11.
            distance = transform.position - walkPoints[nowPoint].position;
            distance.y = 0;
            targetDistance += distance.magnitude;
            for (int i = nowPoint; i < walkPoints.Length && i <= targetIndex;i++)
            {
                if(i!=nowPoint)
                {
                    distance = walkPoints[i].position - walkPoints[i - 1].position;
                    distance.y = 0;
                    targetDistance += distance.magnitude;
                }
            }
        }
        else if(nowPoint>targetIndex && targetIndex >= 0)
        {
            
            // Behind case: subtracts each segment from targetIndex up to nowPoint-1, and for the
            // last term the distance from the character to walkPoints[nowPoint-1]. Target 0 with
            // nowPoint 2 subtracts segment 0-1 and then the distance to point 1.
            for (int i = targetIndex; i < walkPoints.Length && i <nowPoint; i++)
            {
                if (i != nowPoint-1)
                {
                    distance = walkPoints[i + 1].position - walkPoints[i].position;
                    distance.y = 0;
                    targetDistance -= distance.magnitude;
                }
                else
                {
                    distance = transform.position - walkPoints[i].position;
                    distance.y = 0;
                    targetDistance -= distance.magnitude;
                }
            }
        }

        
        return targetDistance;
    }
    /// <summary>
    /// Hold the last GetDistanceOffset result and match index.
    /// </summary>
    float targetDistance;
    int targetIndex = -1;

    public bool InActionState()
    {
        // Also true while a walk waits out its delay, since the state is set before the countdown.
        return walkingState != WalkingState.None;
    }

    /// <summary>
    /// 根据要去的点检测是否要预先播放上坡动画
    /// </summary>
    /// <param name="targetPoint"></param>
    public void CheckUpHillWalkState(Transform targetPoint)
    {
        // Compares the point transform's name with the uphill state name. It crossfades into
        // uphill over 0.5 seconds when entering, goes back to walking when leaving, and does
        // nothing when the animator already matches.
        bool uphillStateFlag = false;
        if (targetPoint.name == uphillWalkStateName)
        {
            uphillStateFlag = true;
        }
        bool nowState = CheckAnimatorState(uphillWalkStateName);
        if (uphillStateFlag && !nowState)
        {
            PlayAnimation(uphillWalkStateName,0.5f);
        }else if(!uphillStateFlag && nowState)
        {
            PlayWalk();
        }
    }

    public bool CheckAnimatorState(string stateName)
    {
        // Checks layer 0's current state and, during a transition, the next one, so a crossfade in
        // progress already counts.
        bool result = false;
        if (danceAnimator.GetCurrentAnimatorStateInfo(0).IsName(stateName))
        {
            result = true;
        }
        if (!result)
        {
            if (danceAnimator.GetNextAnimatorStateInfo(0).IsName(stateName))
            {
                result = true;
            }
        }

        return result;
    }
}
//Set different type's config
[Serializable]
public class CustomTypeConfig
{
    /// <summary>
    /// Entries are matched by customType; with duplicates, ChangeToState takes flags from the last
    /// match and GetCustomConfig returns the first.
    /// </summary>
    public GarageState customType;
    public ThreeStateButton customButton;
    public bool withoutTween;
    public bool ignorePreState;
    public string customPanelTweenId;
    public string customButtonTweenId;
    public string changeDataSoundEffect;
    public string refreshDataMessage;
    public string refreshTempDataMessage;

    public static void ChangeToState(List<CustomTypeConfig> customTypes, GarageState targetCustomType)
    {
        // With no matching entry, both flags stay false and every button and panel is hidden with
        // tweens.
        bool withoutTweenFlag = false;
        bool ignorePreStateFlag = false;
        Debug.Log(" ChangeToState " + targetCustomType+" --> Time "+Time.time);
        List<ThreeStateButton> localShowButtonList = new List<ThreeStateButton>();
        List<ThreeStateButton> localHideButtonList = new List<ThreeStateButton>();
        List<string> localShowPanelString = new List<string>();
        List<string> localHidePanelString = new List<string>();

        for (int i = 0; i < customTypes.Count; i++)
        {
            bool targetFlag = customTypes[i].customType == targetCustomType;
            if (targetFlag)
            {
                withoutTweenFlag = customTypes[i].withoutTween;
                ignorePreStateFlag = customTypes[i].ignorePreState;
            }
            if (customTypes[i].customButton != null)
            {
                // Each entry's button is chosen if it belongs to the target state and unchosen
                // otherwise; panel tween ids are sorted the same way.
                AddToList(ref localShowButtonList, ref localHideButtonList, targetFlag, customTypes[i].customButton);
            }
            if (!string.IsNullOrEmpty(customTypes[i].customPanelTweenId))
            {
                AddToList(ref localShowPanelString, ref localHidePanelString, targetFlag, customTypes[i].customPanelTweenId);
            }
            if (!targetFlag)
            {
                if (!string.IsNullOrEmpty(customTypes[i].customButtonTweenId))
                {
                    // Here !targetFlag is always true, so non-target entries' button tween ids go
                    // to the show list and the target's own is left out.
                    AddToList(ref localShowPanelString, ref localHidePanelString, !targetFlag, customTypes[i].customButtonTweenId);
                }
            }
        }

        ThreeStateButton.SetChoosed(localShowButtonList, true);
        ThreeStateButton.SetChoosed(localHideButtonList, false);

        Debug.Log("ShowTween ,ignorePreState :" + ignorePreStateFlag + " withoutTween " + withoutTweenFlag + " --> " + GetString(localShowPanelString)+" -->TIme "+Time.time);
        Debug.Log("HideTween ,ignorePreState :" + ignorePreStateFlag + " withoutTween " + withoutTweenFlag + " --> " + GetString(localHidePanelString) + " -->TIme " + Time.time);
        // withoutTween applies the show and hide targets directly instead of running animated
        // tweens.
        if (withoutTweenFlag == false)
        {
            milaTor.Widget.UITween.ShowTween(localShowPanelString, ignorePreStateFlag);
            milaTor.Widget.UITween.HideTween(localHidePanelString, ignorePreStateFlag);
        }
        else
        {
            milaTor.Widget.UITween.SetTweenTarget(localShowPanelString);
            milaTor.Widget.UITween.SetTweenHide(localHidePanelString);
        }


    }
    public static string GetString(List<string> list)
    {
        // Each item is followed by a comma, so ["a","b"] gives "a,b," and an empty list gives an
        // empty string.
        string result = string.Empty;
        for(int i=0;i<list.Count;i++)
        {
            result += list[i] + ",";
        }
        return result;
    }
    public static void AddToList<T>( ref List<T> showList, ref List<T> hideList,bool flag, T item)
    {
        // Adds item to showList when flag is true, otherwise to hideList.
        List<T> targetList = flag ? showList : hideList;
        targetList.Add(item);
    }

    public static CustomTypeConfig GetCustomConfig(List<CustomTypeConfig> customTypes, GarageState targetCustomType)
    {
        // Returns the first entry whose customType matches, or null when none does.
        for (int i = 0; i < customTypes.Count; i++)
        {
            bool targetFlag = customTypes[i].customType == targetCustomType;
            if (targetFlag)
            {
                return customTypes[i];
            }
        }
        return null;
    }
}
