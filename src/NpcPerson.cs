/*
 * Drives one NPC in one of two modes. A static NPC stays in place and, from a coroutine started in
 * OnEnable, alternates between its normal animator bool and a fixed or random special one, with
 * optional sound and optional turning toward the main camera each frame. A dynamic NPC walks
 * toward targetCurvy, a spline control point, turning and moving each frame, snapping to ground
 * found by a downward raycast, and advancing to the next or previous point when it is within one
 * unit. At a spline end it either picks a connected segment through TrafficPointInfo or reverses
 * along the same spline, and it may rest for resetTime seconds. SetDynamicState writes the
 * walking, normal and special animator bools together.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using FluffyUnderware.Curvy;
using DarkTonic.MasterAudio;
public class NpcPerson:MonoBehaviour
{
    #region Static Parameters
    public bool isStatic = false;
    public Animator animatorNpc;
    public List<string> keys;
    /// <summary>
    /// Animator bool for the special pose; it is replaced by a random entry of keys when
    /// isUseRandom is set, which then needs keys to be non-empty.
    /// </summary>
    public string nowStateKey;
    public string normalStateKey;

    public bool isUseRandom;
    public bool isFaceToCamera = false;
    public bool useStateSound = false;
    public string soundname;

    /// <summary>
    /// Its y stays zero, so facing the camera only turns the NPC about the vertical axis.
    /// </summary>
    private Vector3 faceVector3;
    private Camera mainCamera;
    #endregion

    #region Dynamic Person
    public CurvySplineSegment targetCurvy;
    public bool useOneCurvy = false;

    //backward
    private bool isbackRotate = false;
    

    public enum PersonState {walking,stop,rest}
    /// <summary>
    /// Update moves a dynamic NPC only while this is walking.
    /// </summary>
    public PersonState npcState = PersonState.walking;
    Vector3 forwardDir;
    public bool isSpecial = false;
    [Range(0.0f,1.0f)]
    public float restChance =0;

    /// <summary>
    /// Tells the static coroutine which half of its cycle comes next; SetDynamicState also writes
    /// it.
    /// </summary>
    private bool isNormal = true;
    [Header("静止人物参数:")]
    public float normalTime = 10.0f;
    public float specialTIme = 2.5f;

    [Header("运动人物参数:")]
    public string walkingKey = "IsWalking";

    public float personSpeed = 2.0f;
    public float rotateSpeed = 2.0f;

    public bool useRayCast = true;

    public bool isWalking = true;
    public float resetTime = 3;
    /// <summary>
    /// True while moving toward later control points; it is only flipped when useOneCurvy turns the
    /// NPC back at a spline end.
    /// </summary>
    private bool flyForwardStart = true;
    /// <summary>
    /// The ground ray starts this far above the NPC: with the defaults of 2 here and a rayDistance
    /// of 5, ground from 2 above to 3 below the feet is found.
    /// </summary>
    public Vector3 offsetY = new Vector3(0, 2, 0);

    public LayerMask ground;
    public float rayDistance = 5.0f;
    private RaycastHit hitInfo;
    Vector3 targetGroudPosition;

    /// <summary>
    /// Uses the assigned animator, or else the one on this object, which is looked up once and
    /// cached.
    /// </summary>
    public Animator AnimatorNpc
    {
        get {
            if (animatorNpc == null)
            {
                animatorNpc = gameObject.GetComponent<Animator>();
            }
            return animatorNpc;
        }
    }
    private Camera MainCameraFace
    {
        get
        {
            if (mainCamera == null)
            {
                mainCamera = Camera.main;
            }
            return mainCamera;
        }
    }
    void Start()
    {
        if (!isStatic)
        {
            SetDynamicState(PersonState.walking);
        }
    }

    void OnEnable()
    {
        // On re-enable, only a walking NPC has its animator bools rewritten, so a resting NPC
        // keeps its state. OnEnable runs before Start on the first enable, so a dynamic NPC is set
        // to walking twice then.
        if (!isStatic)
        {
            if(npcState == PersonState.walking)
                SetDynamicState(PersonState.walking);
        }

        if (isStatic)
        {
            // Each enable starts a new cycle. The loop ends at its next pass once the component is
            // disabled, and deactivating the object stops it outright.
            StartCoroutine(StateChange());
        }
    }
    void OnDisable()
    {

    }
    IEnumerator StateChange()
    {
        while (enabled)
        {
            if (isNormal)
            {
                if(isUseRandom)
                {
                    // The integer Random.Range excludes its upper bound, so any index from 0 to
                    // keys.Count-1 can be picked; an empty keys list throws here.
                    nowStateKey = keys[Random.Range(0, keys.Count)];
                }
                if(useStateSound)
                    MasterAudio.PlaySound(soundname);
                // The normal bool is cleared before the special one is set. The special pose lasts
                // specialTIme seconds, then the normal pose lasts normalTime seconds.
                SetBool(AnimatorNpc, normalStateKey, false);
                SetBool(AnimatorNpc, nowStateKey, true);
                isNormal = false;
                yield return new WaitForSeconds(specialTIme);

            }
            else
            {
                SetBool(AnimatorNpc, normalStateKey, true);
                SetBool(AnimatorNpc, nowStateKey, false);
                isNormal = true;
                yield return new WaitForSeconds(normalTime);
            }
        }
    }
    void Update()
    {

        // dynamic
        if (!isStatic && npcState == PersonState.walking)
        {
            // The three flags let steering, moving and target switching be turned off separately;
            // all three read targetCurvy, which must be set while walking.
            if (useForward)
            {
                LookForwardHor();
            }

            if (useMoving)
            {
                Moving();
            }

            if (useDetechTarget)
                DetechTarget();
        }

        //static
        if(isStatic && isFaceToCamera)
        {
            faceVector3.x = (MainCameraFace.transform.position - transform.position).x;
            faceVector3.z = (MainCameraFace.transform.position - transform.position).z;

            transform.forward = faceVector3;
        }
    }
    public bool useForward = true;
    void LookForwardHor()
    {
        // The direction to the target has y removed, so the NPC only yaws. Lerp by
        // deltaTime*rotateSpeed eases the forward vector toward it: rotateSpeed 2 at 50 fps moves
        // it 4% of the way each frame.
        forwardDir = CalculateForwardDirHor(targetCurvy.transform.position - gameObject.transform.position, true);
        gameObject.transform.forward = Vector3.Lerp(gameObject.transform.forward, forwardDir, Time.deltaTime * rotateSpeed);
    }
    public bool useMoving = true;

    void Moving()
    {
        if (useRayCast == true)
        {
            // Only layers in ground are hit; on a miss the height is left as it was.
            if (Physics.Raycast (gameObject.transform.position + offsetY, Vector3.down, out hitInfo, rayDistance, ground.value)) 
			{
				targetGroudPosition = transform.position;
				targetGroudPosition.y = hitInfo.point.y;
				transform.position = targetGroudPosition;
			}
        }
            // Moves up to deltaTime*personSpeed along the unit direction to the target with y
            // included, capped at one unit per frame; with personSpeed 2 at 50 fps that is 0.04
            // units per frame.
            transform.position = Vector3.MoveTowards(transform.position, transform.position + CalculateForwardDirHor(targetCurvy.transform.position - gameObject.transform.position, false), Time.deltaTime * personSpeed);
		
    }
    public bool useDetechTarget = true;

    private void DetechTarget()
    {
        // Arrival is a full 3D distance under one unit; until then the target is kept.
        if (Vector3.Distance(transform.position, targetCurvy.transform.position) < 1.0f)
        {
            if (flyForwardStart)
            {
                // At the last point, the NPC either jumps to a segment listed on this point's
                // TrafficPointInfo or, with useOneCurvy, reverses and heads back to the previous
                // point.
                if (targetCurvy.IsLastControlPoint)
                {
                    if (!useOneCurvy)
                    {
                        targetCurvy = targetCurvy.GetComponent<TrafficPointInfo>().GetNextTarget();
                    }
                    else
                    {
                        flyForwardStart = !flyForwardStart;
                        targetCurvy = targetCurvy.PreviousControlPoint;
                    }

                    if (targetCurvy == null)
                        Debug.LogError("The Pre Segement dont have trafficPointInfo or the list of nextsegements is null", gameObject);

                    // Rest is drawn with probability restChance, so 0.3 rests at about 30% of
                    // spline ends.
                    if (restChance > Random.Range(0.0f, 1.0f))
                    {
                        SetDynamicState(PersonState.rest);
                        // While resting, Update stops moving the NPC; StarWalking resumes walking
                        // after resetTime seconds.
                        StartCoroutine(StarWalking());
                    }
                    else
                    {
                        SetDynamicState(PersonState.walking);
                    }
                }
                else
                {
                    // In the middle of a spline, the NPC simply advances one control point.
                    targetCurvy = targetCurvy.NextControlPoint;
                }
            }
            else
            {
                //go to previous
                if (targetCurvy.IsFirstControlPoint)
                {
                    if (!useOneCurvy)
                    {
                        targetCurvy = targetCurvy.GetComponent<TrafficPointInfo>().GetNextTarget();
                    }
                    else
                    {
                        // Direction flips back to forward but the target stays on the first point,
                        // so on the next frame the arrival check moves it on with
                        // NextControlPoint.
                        flyForwardStart = !flyForwardStart;
                    }

                    if (targetCurvy == null)
                        Debug.LogError("The Pre Segement dont have trafficPointInfo or the list of nextsegements is null", gameObject);

                    if (restChance > Random.Range(0.0f, 1.0f))
                    {
                        SetDynamicState(PersonState.rest);
                        StartCoroutine(StarWalking());
                    }
                    else
                    {
                        SetDynamicState(PersonState.walking);
                    }

                }
                else
                {
                    targetCurvy = targetCurvy.PreviousControlPoint;
                }
            }
        }
    }

    IEnumerator StarWalking()
    {
        yield return new WaitForSeconds(resetTime);
        SetDynamicState(PersonState.walking);
        Debug.LogError("change state");
    }

    Vector3 forwardDirHor;
    /// <summary>
    /// Returns a unit vector, dropping the y part first when resetY is set. A direction of (3, 4,
    /// 0) gives (1, 0, 0) with resetY and (0.6, 0.8, 0) without; a zero vector comes back as zero.
    /// </summary>
    Vector3 CalculateForwardDirHor(Vector3 direction, bool resetY = true)
    {
        forwardDirHor.x = direction.x;
        if (resetY)
        {
            forwardDirHor.y = 0;
        }
        else
        {
            forwardDirHor.y = direction.y;
        }
        forwardDirHor.z = direction.z;
        return forwardDirHor.normalized;
    }
    /// <summary>
    /// Steps one point forward and crosses to a TrafficPointInfo choice at the spline end;
    /// GetPrePoint steps back and uses the same choice list at the start.
    /// </summary>
    public void GetNextPoint()
    {
        if (targetCurvy.IsLastControlPoint)
        {
            targetCurvy = targetCurvy.GetComponent<TrafficPointInfo>().GetNextTarget();
        }
        else
        {
            targetCurvy = targetCurvy.NextControlPoint;
        }
    }

    public void GetPrePoint()
    {
        if (targetCurvy.IsFirstControlPoint)
        {
            targetCurvy = targetCurvy.GetComponent<TrafficPointInfo>().GetNextTarget();
        }
        else
        {
            targetCurvy = targetCurvy.PreviousControlPoint;
        }
    }

    /// <summary>
    /// Each state sets exactly one of walking, normal and special. All three bools are then
    /// written, so the animator drops whichever one was set before; rest with isUseRandom draws a
    /// new special key first.
    /// </summary>
    public void SetDynamicState(PersonState personState)
    {
        npcState = personState;
        switch(personState)
        {
            case PersonState.walking:
                {
                    isWalking = true;
                    isNormal = false;
                    isSpecial = false;
                    break;
                }
            case PersonState.stop:
                {
                    isWalking = false;
                    isNormal = true;
                    isSpecial = false;
                    break;
                }
            case PersonState.rest:
                {
                    isWalking = false;
                    isNormal = false;
                    isSpecial = true;

                    if (isUseRandom)
                    {
                        nowStateKey = keys[Random.Range(0, keys.Count)];
                    }

                    break;
                }
        }
        SetBool(AnimatorNpc, walkingKey, isWalking);
        SetBool(AnimatorNpc, normalStateKey, isNormal);
        SetBool(AnimatorNpc, nowStateKey, isSpecial);
    }


    #endregion

    /// <summary>
    /// Static, so any animator can be passed; every animator bool write in this class goes through
    /// it.
    /// </summary>
    public static void SetBool(Animator target, string parameter, bool value)
    {
        //if parameter is Null Or is Empty Return
        if (!string.IsNullOrEmpty(parameter) && target != null)
        {
            target.SetBool(parameter, value);
        }
    }

    [ContextMenu("setcurvyposition")]
    public void SetNpcStartPosition()
    {
        // Places the NPC exactly on its target point, for example before play.
        if (targetCurvy != null)
        gameObject.transform.position = targetCurvy.transform.position;
    }
}
