/*
 * Drives one property of a UI or sprite object between three configured states (show start, show
 * target, hide) using DOTween. The property can be anchored or local position, rotation, scale,
 * rect size, color, canvas-group alpha, or a color sampled from a gradient. Show tweens from the
 * start state to the target state and Hide tweens from the target state to the hide state;
 * SetShow, SetTarget and SetHide instead kill any running tween and jump straight to one state.
 * Every enabled instance registers in a static list, so the static helpers can drive all instances
 * that share a tweenName as one group. On completion, TweenOver runs the one-shot callback and the
 * event, applies rootTarget activation, and can chain to another named group.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;

#pragma warning disable 0108
namespace milaTor.Widget
{
	/// <summary>
	/// UI tween.
	/// 
	/// 支持的type:
	/// 1.RectTransform: Position,Size,Scale
	/// 2.SpriteRenderer: Color
	/// 3.Image: Color
	/// 
	/// 
	/// </summary>
	public class UITween : MonoBehaviour
	{
		public static bool ShowDebug = true;
	
		#region variable
		/// <summary>
		/// Selects which property Show, Hide and the Set* methods act on. uiRectTransfrom animates
		/// RectTransform.sizeDelta. uiColor targets a Graphic or a SpriteRenderer depending on
		/// isSprite. uiColorGradient animates currentGradient and samples colorGradient to get the
		/// color.
		/// </summary>
		public enum UITweenType
		{
			// RectTransform (uGui Canvus)
			uiPosition,
			uiScale,
			uiRotate,
			uiRectTransfrom,
			// Image color
			uiColor,
			CanvasGroupAlpha,
			uiColorGradient
		}
		#region -extra-
		public UITweenType tweenType = UITweenType.uiPosition;
		/// <summary>
		/// Group key. The static name-based helpers match it by exact string equality, and return
		/// without acting when they are given an empty string.
		/// </summary>
		public string tweenName;

		/// <summary>
		/// Durations in seconds, passed as the DOTween duration of the show and hide tweens.
		/// </summary>
		public float showTime = 0.5f;
		public float hideTime = 0.5f;
	
		/// <summary>
		/// Applied with SetDelay on the tween and also to the delayed SendMessage (and, in Show, to
		/// the start event), so those fire when the motion begins rather than when Show or Hide is
		/// called.
		/// </summary>
		public float showDelayTime = 0;
		public float hideDelayTime = 0;
	
		public Ease showEase = Ease.Linear;
		/// <summary>
		/// When true, the matching AnimationCurve replaces the Ease value as the tween's easing.
		/// </summary>
		public bool useShowAnmation = false;
		public bool useHideAnmation = false;
		public AnimationCurve showAnimationCurve = new AnimationCurve();
		public AnimationCurve hideAnimationgCurve = new AnimationCurve();
		public Ease hideEase = Ease.Linear;
	
		/// <summary>
		/// Passed to SetUpdate and DOVirtual.DelayedCall; when true, tweens and delayed calls keep
		/// running while Time.timeScale is 0.
		/// </summary>
		public bool ignoreTimeScale = true;
		/// <summary>
		/// Loop counts passed to SetLoops. In DOTween -1 means infinite, in which case OnComplete,
		/// and therefore TweenOver, never fires.
		/// </summary>
		public int showLoopTime = 1;
		public int hideLoopTime = 1;
		public LoopType showLoopType = LoopType.Restart;
		public LoopType hideLoopType = LoopType.Restart;
	
		/// <summary>
		/// autoPlay makes Start show only this instance. autoPlayThisID makes Start show every
		/// registered instance that has this tweenName. If both are set, this instance is shown
		/// twice.
		/// </summary>
		public bool autoPlay = false;
		public bool autoPlayThisID = false;
		/// <summary>
		/// Set true when a tween is created, and set false on completion or by any Set* method.
		/// GetIsTweening reads it.
		/// </summary>
		public bool isTweening = false;
		/// <summary>
		/// When true, the start value is not applied and the target value is an offset from the
		/// current value (SetRelative). Example: anchored position (50,0,0) with showTargetPosition
		/// (100,0,0) ends at (150,0,0).
		/// </summary>
		public bool isRelated = false;
		/// <summary>
		/// When true, the position type uses transform.localPosition instead of
		/// RectTransform.anchoredPosition3D.
		/// </summary>
		public bool isTransfromPosition = false;
		/// <summary>
		/// When true, the color operations use the SpriteRenderer instead of the Graphic.
		/// </summary>
		public bool isSprite = false;

		/// <summary>
		/// Last requested state. SetActive uses these flags to choose between showActive and
		/// hideActive, and the static helpers use them to skip instances when ingorePreState is
		/// false.
		/// </summary>
		public bool isShow = false;
		public bool isHide = false;
	
		/// <summary>
		/// Enables chaining in TweenOver: after a show or hide completes, the group named below is
		/// played.
		/// </summary>
		public bool useTweenOverCall = false;
		/// <summary>
		/// Group names to play after a show or a hide completes. An empty string disables that
		/// chain.
		/// </summary>
		public string ShowOverNextIDToPlayer = string.Empty;
		public string HideOverNextIDToPlayer = string.Empty;
		/// <summary>
		/// Seconds to wait before playing the chained group. A value of 0 plays it directly inside
		/// TweenOver.
		/// </summary>
		public float ShowOverNextIDToPlayerDelay;
		public float HideOverNextIDToPlayerDelay;
	
		/// <summary>
		/// For each chain, true shows the next group and false hides it.
		/// </summary>
		public bool showOverIsUseShow = true;
		public bool HideOverIsUseShow = true;
		#endregion
	
		#region -value-
		/// <summary>
		/// Each property has three states. When isRelated is false, Hide starts from the
		/// show-target field, not from the object's current value.
		/// </summary>
		public Vector3 showStartPosition;
		public Vector3 showTargetPosition;
		public Vector3 hidePosition;
	
		public Vector3 showStartAngle;
		public Vector3 showTargetAngle;
		public Vector3 hideAngle;
	
		public Vector3 showStartScale;
		public Vector3 showTargetScale;
		public Vector3 hideScale;
	
		public Vector2 showStartSize;
		public Vector2 showTargetSize;
		public Vector2 hideSize;
	
		public Color showStartColor;
		public Color showTargetColor;
		public Color hideColor;
	
		/// <summary>
		/// CanvasGroup alpha states, normally in the range 0 to 1.
		/// </summary>
		public float startAlpha;
		public float showTargetAlpha;
		public float hideAlpha;
		#endregion
		#region -color val-
		[SerializeField]
		public Gradient colorGradient = new Gradient();

		/// <summary>
		/// Current position along colorGradient. The uiColorGradient tween animates it, and each
		/// change is pushed into the component color.
		/// </summary>
		[Range(0,1)]
		public float currentGradient = 0;
		[Range(0,1)]
		public float showStartColorGradient = 0;
		[Range(0,1)]
		public float showTargetColorGradient = 0;
		[Range(0,1)]
		public float hideColorGradient = 0;
		#endregion
		#region -Method-
		/// <summary>
		/// The active state that SetActive gives rootTarget when isHide or isShow is set,
		/// respectively.
		/// </summary>
		public bool hideActive = false;
		public bool showActive = true;
		/// <summary>
		/// Show and Hide activate this object before tweening so the animation is visible;
		/// SetActive later applies showActive or hideActive. When it is null, activation is never
		/// touched.
		/// </summary>
		public GameObject rootTarget;
		[SerializeField]
		public UnityEvent TweenStartEvent = new UnityEvent();
		[SerializeField]
		public UnityEvent TweenOverEvent = new UnityEvent();

		/// <summary>
		/// One-shot callback: TweenOver invokes it and then clears it, so it must be assigned again
		/// for each tween.
		/// </summary>
		public System.Action OverCallBack;
		#endregion
	
		private UITween m_handler;
		public UITween GetTweenHandler()
		{
			return m_handler;
		}
	
		/// <summary>
		/// Global list.
		/// </summary>
		private static List<UITween> totalTweenList = new List<UITween>();
	
		/// <summary>
		/// Component caches, filled lazily by the Get* methods. A getter returns null if its
		/// component is absent.
		/// </summary>
		private RectTransform rectTransform;
		private Graphic image;
		private CanvasGroup canvasGroup;
		private SpriteRenderer spriteRenderer;
		#endregion

		#region -LIFE-
		/// <summary>
		/// Applies rootTarget activation from the serialized isShow/isHide flags before any tween
		/// runs.
		/// </summary>
		void Awake()
		{
			isTweening = false;
			SetActive();
		}
	
		// Use this for initialization
		void Start()
		{
			if (autoPlay) {
				Show ();
			}
		
			if (autoPlayThisID) {
				ShowTween (tweenName);
			}
		}
	
		/// <summary>
		/// Keeps totalTweenList limited to enabled instances. Deactivating a rootTarget that
		/// contains this object also removes it.
		/// </summary>
		void OnDisable()
		{
			RemoveTweenFromList (this);
		}
	
		void OnEnable()
		{
			AddTweenToList (this);
		}
	
		/// <summary>
		/// set target active
		/// </summary>
		private void SetActive()
		{
			// When both flags are set, the isHide branch runs last and wins. When neither is set,
			// rootTarget is left unchanged.
			if(rootTarget != null)
			{
				if(isShow)
				{
					if (showActive) {
						rootTarget.SetActive (true);
					} else {
						rootTarget.SetActive (false);
					}
				}
				if (isHide) {
				
					if (hideActive) {
						rootTarget.SetActive (true);
					} else {
						rootTarget.SetActive (false);
					}
				}
			}
		}
	
		/// <summary>
		/// Looks up the RectTransform once and caches it. Returns null on a GameObject without one.
		/// </summary>
		public RectTransform GetRectTrandform()
		{
			if(rectTransform == null)
			{
				rectTransform = GetComponent<RectTransform>();
			}
		
			return rectTransform;
		}
	
		public Graphic GetImage()
		{
			if(image == null)
			{
				image = GetComponent<Graphic>();
			}
		
			return image;
		}
	
		/// <summary>
		/// Reads or writes the color through the Graphic or the SpriteRenderer, chosen by isSprite,
		/// the same way GetColorValue does.
		/// </summary>
		public Color uIComponentColor
		{
			get
			{
				if(!isSprite) return GetImage().color;
				else return GetSpriteRender().color;
			}
			set
			{
				if(!isSprite) GetImage().color = value;
				else GetSpriteRender().color = value;
			}
		}
	
		/// <summary>
		/// Samples colorGradient at currentGradient and writes the result as the component color.
		/// For example, 0.5 yields the gradient's midpoint color.
		/// </summary>
		public void UpdateCurrentGradientColorValue()
		{
			uIComponentColor = colorGradient.Evaluate (currentGradient);
	
			return;
		}
	
		public CanvasGroup GetCanvasGroup()
		{
			if(canvasGroup == null)
			{
				canvasGroup = GetComponent<CanvasGroup>();
			}
		
			return canvasGroup;
		}
	
		/// <summary>
		/// Adds a CanvasGroup only if none exists. The cache stays null after AddComponent, so the
		/// next GetCanvasGroup call looks the component up again.
		/// </summary>
		public void CheckAndAddCanvasGroup()
		{
			if(GetCanvasGroup() == null)
			{
				this.gameObject.AddComponent<CanvasGroup>();
			}
		}
	
		public SpriteRenderer GetSpriteRender()
		{
			if(spriteRenderer == null)
			{
				spriteRenderer = GetComponent<SpriteRenderer>();
			}
		
			return spriteRenderer;
		}
		#endregion

		#region -TWEENHANDLER-
		/// <summary>
		/// Animates from the show-start values (unless isRelated) to the show-target values, then
		/// TweenOver runs on completion. Sets isShow and clears isHide first, so TweenOver and
		/// SetActive treat this as a show.
		/// </summary>
		public void Show()
		{
			LogInfo (Show);

			// Activates rootTarget first, so the object is visible while it animates in.
			if(rootTarget != null)
			{
				rootTarget.SetActive(true);
			}

			isShow = true;
			isHide = false;
	
			// After the delay, sends YILIUIShow to this GameObject's components;
			// DontRequireReceiver means no error if none handles it. The this != null test skips
			// the call if the object was destroyed during the delay.
			DOVirtual.DelayedCall(showDelayTime,() =>
			                      {
				if(this != null) this.SendMessage("YILIUIShow",SendMessageOptions.DontRequireReceiver);
			},ignoreTimeScale);

			DOVirtual.DelayedCall(showDelayTime,() =>
			                      {
				DoTweenStartEvent();
			});

			// Stays null when the CanvasGroupAlpha case finds no CanvasGroup. In that case no ease
			// is set, isTweening is unchanged and TweenOver never runs.
			Tweener t = null;
			switch (tweenType)
			{
				case UITweenType.uiPosition:
					if (isTransfromPosition==false)
					{		
						if (isRelated==false)
						{
							// Snaps to the start value so each Show replays the full path. Skipped
							// for relative tweens, which continue from wherever the object is.
							GetRectTrandform().anchoredPosition3D=showStartPosition;
						}
						// DOAnchorPos3D with snapping off. The chain adds the delay, loops, update
						// mode and relative flag, and registers TweenOver as the completion
						// callback.
						t=GetRectTrandform().DOAnchorPos3D(showTargetPosition,showTime,false).SetDelay(showDelayTime).SetLoops(showLoopTime,showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
						isTweening=true;
					}
					else
					{
						if (isRelated==false)
						{
							this.transform.localPosition=showStartPosition;
						}
						// Same chain on transform.localPosition. Its tween target is the
						// Transform, which SetShow/SetTarget/SetHide kill with transform.DOKill.
						t=this.transform.DOLocalMove(showTargetPosition,showTime,false).SetDelay(showDelayTime).SetLoops(showLoopTime,showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
						isTweening=true;
					}


					break;

				case UITweenType.uiRotate:
			
					if (isRelated==false)
					{
						this.transform.localEulerAngles=showStartAngle;
					}
					// RotateMode.Fast takes the shortest route: going from (0,0,0) to (0,270,0)
					// turns -90 degrees instead of +270.
					t=this.transform.DOLocalRotate(showTargetAngle,showTime,RotateMode.Fast).SetLoops(showLoopTime,showLoopType).SetDelay(showDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
					isTweening=true;
					break;

				case UITweenType.uiScale:
			
					if (isRelated==false)
					{
						this.transform.localScale=showStartScale;
					}
					t=this.transform.DOScale(showTargetScale,showTime).SetLoops(showLoopTime,showLoopType).SetUpdate(ignoreTimeScale).SetDelay(showDelayTime).SetRelative(isRelated).OnComplete(TweenOver);
					isTweening=true;
					break;

				case UITweenType.uiRectTransfrom:			
			
				
					if (isRelated==false)
					{
						GetRectTrandform().sizeDelta=showStartSize;
					}
					// Animates RectTransform.sizeDelta, the size relative to the anchors.
					t=GetRectTrandform().DOSizeDelta(showTargetSize,showTime,false).SetLoops(showLoopTime,showLoopType).SetRelative(isRelated).SetDelay(showDelayTime).SetUpdate(ignoreTimeScale).OnComplete(TweenOver);
					isTweening=true;
					break;

				case UITweenType.uiColor:

					// isSprite decides whether the Graphic or the SpriteRenderer color is tweened.
					// The other component is never touched.
					if(!isSprite)
					{
						if (isRelated==false)
						{
							GetImage().color=showStartColor;
						}
						t=GetImage().DOColor(showTargetColor,showTime).SetLoops(showLoopTime,showLoopType).SetDelay(showDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
						isTweening=true;
					}
					else
					{
						if (isRelated==false)
						{
							GetSpriteRender().color=showStartColor;
						}
						t=GetSpriteRender().DOColor(showTargetColor,showTime).SetLoops(showLoopTime,showLoopType).SetDelay(showDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
						isTweening=true;
					}
								

					break;
			
				case UITweenType.CanvasGroupAlpha:
					// Show does not add a CanvasGroup. Without one, nothing tweens, although the
					// delayed message and start event still fire.
					if( GetCanvasGroup())
					{
						if (isRelated==false)
						{
							GetCanvasGroup().alpha=startAlpha;
						}
						t=GetCanvasGroup().DOFade(showTargetAlpha,showTime).SetLoops(showLoopTime,showLoopType).SetDelay(showDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
						isTweening=true;
					}
					
			
					break;

				case UITweenType.uiColorGradient:

					if (isRelated==false)
					{
						this.GradientValue = showStartColorGradient;
					}
					// DOTween.To drives the float currentGradient rather than a color. SetId(this)
					// lets the Set* methods stop it with DOTween.Kill(this), and OnUpdate converts
					// each new value into the displayed color.
					t=DOTween.To(()=>currentGradient,x=> currentGradient=x, showTargetColorGradient, showTime)
					.SetId(this)
					.OnUpdate(()=>
					{
						this.UpdateCurrentGradientColorValue();
					})
					.SetDelay(showDelayTime)
					.SetLoops(showLoopTime,showLoopType)
					.SetUpdate(ignoreTimeScale)
					.SetRelative(isRelated)
					.OnComplete(TweenOver);
					isTweening=true;

					break;
				
				
			}
			
			// Easing is applied after the chain is built: the curve when useShowAnmation is true,
			// otherwise showEase.
			if(t!=null)
			{
				if(useShowAnmation)
				{
					t.SetEase(showAnimationCurve);
				}
				else
				{
					t.SetEase(showEase);

				}
			}

		}

		public void PerformOnHideTweens(System.Action callBack=null)
		{
			Hide();
		}

		/// <summary>
		/// Mirrors Show, going from the show-target values (unless isRelated) to the hide values.
		/// It sends YILIUIHide but, unlike Show, does not raise TweenStartEvent.
		/// </summary>
		public void Hide()
		{
			LogInfo (Hide);

			if(rootTarget != null)
			{
				// rootTarget is activated even for a hide, so the outgoing animation is visible.
				// TweenOver then applies hideActive.
				rootTarget.SetActive(true);
			}

			isShow = false;
			isHide = true;

			DOVirtual.DelayedCall(hideDelayTime,() =>
			                      {
				if(this != null) this.SendMessage("YILIUIHide",SendMessageOptions.DontRequireReceiver);
			},ignoreTimeScale);

			Tweener t = null;

			switch (tweenType)
			{
				case UITweenType.uiPosition:
					if (isTransfromPosition==false)
					{
						if (isRelated==false)
						{
							
							// The hide path starts from showTargetPosition, not from the current
							// position. A hide called mid-show therefore jumps to the show target
							// first.
							GetRectTrandform().anchoredPosition3D=showTargetPosition;
						}
						t=GetRectTrandform().DOAnchorPos3D(hidePosition,hideTime,false).SetLoops(hideLoopTime,hideLoopType).SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
						isTweening=true;
					}
					else
					{
						
						if (isRelated==false)
						{
							
							this.transform.localPosition=showTargetPosition;
						}
						t=this.transform.DOLocalMove(hidePosition,hideTime,false).SetLoops(hideLoopTime,hideLoopType).SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
						isTweening=true;
					}


					break;

				case UITweenType.uiRotate:
			
					if (isRelated==false)
					{
						this.transform.localEulerAngles=showTargetAngle;
					}
					t=this.transform.DOLocalRotate(hideAngle,hideTime,RotateMode.Fast).SetLoops(hideLoopTime,hideLoopType).SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
					isTweening=true;
					break;

				case UITweenType.uiScale:
			
					if (isRelated==false)
					{
						this.transform.localScale=showTargetScale;
					}
					t=this.transform.DOScale(hideScale,hideTime).SetLoops(hideLoopTime,hideLoopType).SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
					isTweening=true;
					break;

				case UITweenType.uiRectTransfrom:			
			
					
					if (isRelated==false)
					{
						GetRectTrandform().sizeDelta=showTargetSize;
					}
					t=GetRectTrandform().DOSizeDelta(hideSize,hideTime,false).SetLoops(hideLoopTime,hideLoopType).SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
					isTweening=true;
					break;

				case UITweenType.uiColor:
			
					if(!isSprite)
					{
						if (isRelated==false)
						{
							GetImage().color=showTargetColor;
						}
						t=GetImage().DOColor(hideColor,hideTime).SetLoops(hideLoopTime,hideLoopType).SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
						isTweening=true;
					}
					else
					{
						if (isRelated==false)
						{
							GetSpriteRender().color=showTargetColor;
						}
						t=GetSpriteRender().DOColor(hideColor,hideTime).SetLoops(hideLoopTime,hideLoopType).SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
						isTweening=true;
					}
								
	


					break;
		
				case UITweenType.CanvasGroupAlpha:
					if( GetCanvasGroup())
					{
						if (isRelated==false)
						{
							GetCanvasGroup().alpha=showTargetAlpha;
						}
						t=GetCanvasGroup().DOFade(hideAlpha,hideTime).SetLoops(hideLoopTime,hideLoopType).SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
						isTweening=true;
					}
		
			
					break;

				case UITweenType.uiColorGradient:

					if (isRelated==false)
					{
						this.GradientValue = showTargetColorGradient;
					}
					// Tweens currentGradient toward hideColorGradient. The same SetId(this) and
					// OnUpdate wiring as in Show keeps the color in sync.
					t=DOTween.To(()=>currentGradient,x=> currentGradient=x, hideColorGradient, hideTime)
						.SetId(this)
						.OnUpdate(()=>
						{
							this.UpdateCurrentGradientColorValue();
						})
						.SetLoops(hideLoopTime,hideLoopType)
						.SetDelay(hideDelayTime)
						.SetUpdate(ignoreTimeScale)
						.SetRelative(isRelated)
						.OnComplete(TweenOver);
					isTweening=true;
					break;
				
			}
			
			// Easing chosen the same way as in Show, using useHideAnmation, hideAnimationgCurve
			// and hideEase.
			if(t!=null)
			{
				if(useHideAnmation)
				{
					t.SetEase(hideAnimationgCurve);
				}
				else
				{
					t.SetEase(hideEase);
				}
			}
		}
	
		/// <summary>
		/// Stops any running tween without completing it (DOKill(false)), so TweenOver does not
		/// run, and jumps to the show-start values. TweenStartEvent is raised immediately. Because
		/// it sets isHide, the final SetActive applies hideActive.
		/// </summary>
		public void SetShow()
		{
			LogInfo (SetShow);

			isHide = true;
			isShow = false;

			DoTweenStartEvent();

			switch (tweenType)
			{
				case UITweenType.uiPosition:
					if (isTransfromPosition==false)
					{
						// DOKill on the RectTransform kills the tweens whose target is that
						// component, which includes DOAnchorPos3D and DOSizeDelta.
						GetRectTrandform().DOKill(false);
						GetRectTrandform().anchoredPosition3D=showStartPosition;
					}
					else
					{
						this.transform.DOKill(false);
						this.transform.localPosition=showStartPosition;
					}
					isTweening=false;

					break;

				case UITweenType.uiRotate:
			
					// transform.DOKill kills every tween targeting the Transform, including local
					// move, rotate and scale.
					this.transform.DOKill(false);
					this.transform.localEulerAngles=showStartAngle;
					isTweening=false;
					break;

				case UITweenType.uiScale:
			
					this.transform.DOKill(false);
					this.transform.localScale=showStartScale;
					isTweening=false;
					break;

				case UITweenType.uiRectTransfrom:			

					DOTween.Kill(GetRectTrandform(),false);
					GetRectTrandform().sizeDelta=showStartSize;
					isTweening=false;
					break;

				case UITweenType.uiColor:

					if(!isSprite)
					{
						DOTween.Kill(GetImage(),false);
						GetImage().color=showStartColor;
						isTweening=false;
					}
					else
					{
						DOTween.Kill(GetSpriteRender(),false);
						GetSpriteRender().color=showStartColor;
						isTweening=false;
					}
								

					break;
			
				case UITweenType.CanvasGroupAlpha:
					if( GetCanvasGroup())
					{
						DOTween.Kill(GetCanvasGroup(),false);
						GetCanvasGroup().alpha=startAlpha;
						isTweening=false;
					}
		
			
					break;

				case UITweenType.uiColorGradient:

					// Gradient tweens are registered with this component as id, so they are killed
					// by passing this.
					DOTween.Kill(this,false);
					this.GradientValue = showStartColorGradient;
					isTweening=false;

					break;
			}
			
			// Applies rootTarget activation for the new flags, because no TweenOver will follow.
			SetActive();
		}
	
		/// <summary>
		/// Stops any running tween without completing it and jumps to the show-target values,
		/// marking the instance as shown. Neither event is raised.
		/// </summary>
		public void SetTarget()
		{
			LogInfo (SetTarget);

			isShow=true;
			isHide = false;

			switch (tweenType)
			{
				case UITweenType.uiPosition:
					if (isTransfromPosition==false)
					{
						GetRectTrandform().DOKill(false);
						GetRectTrandform().anchoredPosition3D=showTargetPosition;
					}
					else
					{
						this.transform.DOKill(false);
						this.transform.localPosition=showTargetPosition;
					}
				
					isTweening=false;

					break;

				case UITweenType.uiRotate:
			
					this.transform.DOKill(false);
					this.transform.localEulerAngles=showTargetAngle;
					isTweening=false;
					break;

				case UITweenType.uiScale:
			
					this.transform.DOKill(false);
					this.transform.localScale=showTargetScale;
					isTweening=false;
					break;

				case UITweenType.uiRectTransfrom:			
			
					DOTween.Kill(GetRectTrandform(),false);
					GetRectTrandform().sizeDelta=showTargetSize;
					isTweening=false;
					break;

				case UITweenType.uiColor:

					if(!isSprite)
					{
						DOTween.Kill(GetImage(),false);
						GetImage().color=showTargetColor;
						isTweening=false;
					}
					else
					{
						DOTween.Kill(GetSpriteRender(),false);
						GetSpriteRender().color=showTargetColor;
						isTweening=false;
					}
							

					break;
			
				case UITweenType.CanvasGroupAlpha:
					if( GetCanvasGroup())
					{
						DOTween.Kill(GetCanvasGroup(),false);
						GetCanvasGroup().alpha=showTargetAlpha;
						isTweening=false;
					}
		
			
					break;

				case UITweenType.uiColorGradient:
				
					DOTween.Kill(this,false);
					this.GradientValue = showTargetColorGradient;
					isTweening=false;
					break;
			}
			
			SetActive();
		}

		/// <summary>
		/// Raises TweenOverEvent before stopping tweens and jumping to the hide values, so
		/// listeners run as if a hide had finished. SetActive then applies hideActive.
		/// </summary>
		public void SetHide()
		{
			LogInfo (SetHide);

			isShow=false;
			isHide = true;

			DoTweenOverEvent();

			switch (tweenType)
			{
				case UITweenType.uiPosition:
					if (isTransfromPosition==false)
					{
						GetRectTrandform().DOKill(false);
						GetRectTrandform().anchoredPosition3D=hidePosition;
					}
					else
					{
						this.transform.DOKill(false);
						this.transform.localPosition=hidePosition;
					}
				
					isTweening=false;

					break;

				case UITweenType.uiRotate:
			
					this.transform.DOKill(false);
					this.transform.localEulerAngles=hideAngle;
					isTweening=false;
					break;

				case UITweenType.uiScale:
			
					this.transform.DOKill(false);
					this.transform.localScale=hideScale;
					isTweening=false;
					break;

				case UITweenType.uiRectTransfrom:			
			
					DOTween.Kill(GetRectTrandform(),false);
					GetRectTrandform().sizeDelta=hideSize;
					isTweening=false;
					break;

				case UITweenType.uiColor:
			
					if(!isSprite)
					{
						DOTween.Kill(GetImage(),false);
						GetImage().color=hideColor;
						isTweening=false;
					}
					else
					{
						DOTween.Kill(GetSpriteRender(),false);
						GetSpriteRender().color=hideColor;
						isTweening=false;
					}
							

					break;
		
				case UITweenType.CanvasGroupAlpha:
					if( GetCanvasGroup())
					{
						DOTween.Kill(GetCanvasGroup(),false);
						GetCanvasGroup().alpha=hideAlpha;
						isTweening=false;
					}
		
			
					break;

				case UITweenType.uiColorGradient:

					DOTween.Kill(this,false);
					this.GradientValue = hideColorGradient;
					isTweening=false;
					break;
			}
			
			SetActive();
		}
		#endregion

		#region -Method-
		/// <summary>
		/// Acts only when this instance is not already shown, and then shows its whole group. The
		/// default ingorePreState of true means members that are already shown play again as well.
		/// </summary>
		public void ShowAllThisName()
		{
			if(!isShow)
			{
				ShowTween(tweenName);
			}
		}
	
		public void HideAllThisName()
		{
			if(!isHide)
			{
				HideTween(tweenName);
			}
		}
	
		/// <summary>
		/// Parameterless wrappers around the static name-based helpers, callable from
		/// inspector-bound UnityEvents.
		/// </summary>
		public void ShowUIByName()
		{
			ShowTween(tweenName);
		}
	
		public void HideUIByName()
		{
			HideTween(tweenName);
		}

		public void SetUIShowByName()
		{
			SetTweenShow(tweenName);
		}

		public void SetUITargetByName()
		{
			SetTweenTarget(tweenName);
		}

		public void SetUIHideByName()
		{
			SetTweenHide(tweenName);
		}
	
		/// <summary>
		/// Completion handler for every tween. With several loops it runs once, after the last
		/// loop. The callback is cleared right after it is invoked, so a callback that assigns a
		/// new OverCallBack keeps nothing.
		/// </summary>
		public void TweenOver()
		{
			if(OverCallBack != null)
			{
				OverCallBack();
				OverCallBack = null;
			}

			DoTweenOverEvent ();
			isTweening = false;
			SetActive();
		
			if(useTweenOverCall)
			{
				// The flags are read after the callbacks and the event. A listener that calls Show
				// or Hide therefore changes which chain, if any, runs here.
				if(isShow&&ShowOverNextIDToPlayer!=string.Empty)
				{
					if(ShowOverNextIDToPlayerDelay != 0)
					{
						// The delayed call respects ignoreTimeScale like the tweens do.
						DOVirtual.DelayedCall(ShowOverNextIDToPlayerDelay,ShowOverPlayNextTween,ignoreTimeScale);
					}
					else
					{
						ShowOverPlayNextTween();
					}
				}
			
				if(isHide&&HideOverNextIDToPlayer!=string.Empty)
				{
					if(HideOverNextIDToPlayerDelay != 0)
					{
						DOVirtual.DelayedCall(HideOverNextIDToPlayerDelay,HideOverPlayNextTween,ignoreTimeScale);
					}
					else
					{
						HideOverPlayNextTween();
					}
				}
			}
		}

		/// <summary>
		/// Raises the inspector-configured start event.
		/// </summary>
		public void DoTweenStartEvent()
		{
			LogInfo (DoTweenStartEvent);

			if(TweenStartEvent!=null)
			{
				TweenStartEvent.Invoke ();
			}
		}

		public void DoTweenOverEvent()
		{
			LogInfo (DoTweenOverEvent);

			if(TweenOverEvent!=null)
			{
				TweenOverEvent.Invoke ();
			}
		}

		/// <summary>
		/// Plays the chained group with ingorePreState left at its default of true, so members
		/// already in that state replay too.
		/// </summary>
		private void ShowOverPlayNextTween()
		{
			if(showOverIsUseShow)
			{
				ShowTween(ShowOverNextIDToPlayer);
			}
			else
			{
				HideTween(ShowOverNextIDToPlayer);
			}
		}
	
		private void HideOverPlayNextTween()
		{
			if(HideOverIsUseShow)
			{
				ShowTween(HideOverNextIDToPlayer);
			}
			else
			{
				HideTween(HideOverNextIDToPlayer);
			}
		}

		/// <summary>
		/// Copies all configuration from prefab to target. AnimationCurve, Gradient, UnityEvent and
		/// the OverCallBack delegate are assigned by reference, so afterwards the two components
		/// share those objects. isShow, isHide and isTweening are copied as well, which also
		/// affects how SetActive and GetIsTweening treat the target.
		/// </summary>
		public static void PaterConfigureFromPrefabTween(UITween target ,UITween prefab)
		{
			target.tweenType = prefab.tweenType;
			target.tweenName=prefab.tweenName;
			target.showTime =prefab.showTime;
			target.hideTime =prefab.hideTime;
			target.showDelayTime =prefab.showDelayTime;
			target.hideDelayTime =prefab.hideDelayTime;
			target.showEase =prefab.showEase;
			target.useShowAnmation =prefab.useShowAnmation;
			target.useHideAnmation =prefab.useHideAnmation;
			target.showAnimationCurve =prefab.showAnimationCurve;
			target.hideAnimationgCurve =prefab.hideAnimationgCurve;
			target.hideEase =prefab.hideEase;
			target.ignoreTimeScale =prefab.ignoreTimeScale;
			target.showLoopTime =prefab.showLoopTime;
			target.showLoopType = prefab.showLoopType;
			target.hideLoopTime =prefab.hideLoopTime;
			target.hideLoopType = prefab.hideLoopType;
			target.autoPlay =prefab.autoPlay;
			target.autoPlayThisID =prefab.autoPlayThisID;
			target.isTweening =prefab.isTweening;
			target.isRelated =prefab.isRelated;
			target.isTransfromPosition =prefab.isTransfromPosition;
			target.isSprite =prefab.isSprite;
			target.isShow =prefab.isShow;
			target.isHide =prefab.isHide;
			target.useTweenOverCall =prefab.useTweenOverCall;
			target.ShowOverNextIDToPlayer =prefab.ShowOverNextIDToPlayer;
			target.HideOverNextIDToPlayer =prefab.HideOverNextIDToPlayer;
			target.ShowOverNextIDToPlayerDelay =prefab.ShowOverNextIDToPlayerDelay;
			target.HideOverNextIDToPlayerDelay =prefab.HideOverNextIDToPlayerDelay;
			target.showOverIsUseShow =prefab.showOverIsUseShow;
			target.HideOverIsUseShow =prefab.HideOverIsUseShow;
			target.showStartPosition =prefab.showStartPosition;
			target.showTargetPosition =prefab.showTargetPosition;
			target.hidePosition =prefab.hidePosition;
			target.showStartAngle =prefab.showStartAngle;
			target.showTargetAngle =prefab.showTargetAngle;
			target.hideAngle =prefab.hideAngle;
			target.showStartScale =prefab.showStartScale;
			target.showTargetScale =prefab.showTargetScale;
			target.hideScale =prefab.hideScale;
			target.showStartSize =prefab.showStartSize;
			target.showTargetSize =prefab.showTargetSize;
			target.hideSize =prefab.hideSize;
			target.showStartColor =prefab.showStartColor;
			target.showTargetColor =prefab.showTargetColor;
			target.hideColor =prefab.hideColor;
			target.startAlpha =prefab.startAlpha;
			target.showTargetAlpha =prefab.showTargetAlpha;
			target.hideAlpha =prefab.hideAlpha;
			target.colorGradient =prefab.colorGradient;
			target.currentGradient =prefab.currentGradient;
			target.showStartColorGradient =prefab.showStartColorGradient;
			target.showTargetColorGradient =prefab.showTargetColorGradient;
			target.hideColorGradient =prefab.hideColorGradient;
			target.hideActive = prefab.hideActive;
			target.showActive = prefab.showActive;

			if(prefab.rootTarget != null)
			{
				// If the prefab's rootTarget is its own GameObject, target uses its own
				// GameObject. Any other object is shared as is. Example: a prefab pointing at
				// itself yields a target pointing at itself, not at the prefab.
				target.rootTarget = prefab.rootTarget != prefab.gameObject ? prefab.rootTarget : target.gameObject;
			}
			else
			{
				target.rootTarget = null;
			}

			target.OverCallBack = prefab.OverCallBack;

			target.TweenStartEvent = prefab.TweenStartEvent;
			target.TweenOverEvent = prefab.TweenOverEvent;
		}

		#endregion

		#region -COMMON-

		public void LogInfo(System.Action action)
		{

			return;
		}

		public void LogInfo(string eventName)
		{

			return;
		}

		/// <summary>
		/// Captures the object's live property into the show-start field for the current tweenType.
		/// The position case follows isTransfromPosition.
		/// </summary>
		public void UpdateShowStartValue()
		{
			switch (tweenType)
			{
				case UITweenType.uiPosition:
					showStartPosition = GetPositionValue;
					break;
				case UITweenType.uiRotate:
					showStartAngle = GetRotationValue;
				break;
				case UITweenType.uiScale:
					showStartScale = GetScaleValue;
				break;
				case UITweenType.uiRectTransfrom:
					showStartSize = GetUiRectSizeValue;
				break;
				case UITweenType.uiColor:
					// The color is read only when a Graphic or SpriteRenderer exists. Otherwise
					// the stored value is kept.
					if(GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
					{
						showStartColor=GetColorValue;
					}
				break;
				case UITweenType.CanvasGroupAlpha:
					// Adds a CanvasGroup first, so the alpha read that follows has a component to
					// read from.
					CheckAndAddCanvasGroup();
					startAlpha=AlphaValue;
				break;
				case UITweenType.uiColorGradient:
					if(GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
					{
						hideColor=GetColorValue;
					}
					// For gradients, the captured state is the current position along the
					// gradient, not a color.
					showStartColorGradient = currentGradient;
				break;
			}
		}

		/// <summary>
		/// Same as UpdateShowStartValue but fills the show-target fields.
		/// </summary>
		public void UpdateTargetValue()
		{
			switch (tweenType)
			{
				case UITweenType.uiPosition:
					showTargetPosition = GetPositionValue;
				break;
				case UITweenType.uiRotate:
					showTargetAngle = GetRotationValue;
				break;
				case UITweenType.uiScale:
					showTargetScale = GetScaleValue;
				break;
				case UITweenType.uiRectTransfrom:
					showTargetSize = GetUiRectSizeValue;
				break;
				case UITweenType.uiColor:
					if(GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
					{
						showTargetColor=GetColorValue;
					}
				break;
				case UITweenType.CanvasGroupAlpha:
					CheckAndAddCanvasGroup();
					showTargetAlpha=AlphaValue;
				break;
				case UITweenType.uiColorGradient:
					if(GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
					{
						hideColor=GetColorValue;
					}
					showTargetColorGradient = currentGradient;
				break;
			}
		}

		/// <summary>
		/// Same capture, filling the hide fields.
		/// </summary>
		public void UpdateHideValue()
		{
			switch (tweenType)
			{
				case UITweenType.uiPosition:
					hidePosition = GetPositionValue;
					break;
				case UITweenType.uiRotate:
					hideAngle = GetRotationValue;
					break;
				case UITweenType.uiScale:
					hideScale = GetScaleValue;
				break;
				case UITweenType.uiRectTransfrom:
					hideSize = GetUiRectSizeValue;
				break;
				case UITweenType.uiColor:
					if(GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
					{
						hideColor=GetColorValue;
					}
				break;
				case UITweenType.CanvasGroupAlpha:
					CheckAndAddCanvasGroup();
					hideAlpha=AlphaValue;
				break;
				case UITweenType.uiColorGradient:
					if(GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
					{
						hideColor=GetColorValue;
					}
					hideColorGradient = currentGradient;
					break;
			}
		}
	
		/// <summary>
		/// Runs the capture on each list element and skips null entries.
		/// </summary>
		public static void UpdateShowStartValue(List<UITween> list)
		{
			for (int i = 0; i < list.Count; i++) {
				if(list[i] != null)
				{
					list[i].UpdateShowStartValue();
				}
			}
		}

		public static void UpdateTargetValue(List<UITween> list)
		{
			for (int i = 0; i < list.Count; i++) {
				if(list[i] != null)
				{
					list[i].UpdateTargetValue();
				}
			}
		}

		public static void UpdateHideValue(List<UITween> list)
		{
			for (int i = 0; i < list.Count; i++) {
				if(list[i] != null)
				{
					list[i].UpdateHideValue();
				}
			}
		}

		public static void UpdateCurrentGradientColorValue(List<UITween> list)
		{
			for (int i = 0; i < list.Count; i++) {
				if(list[i] != null)
				{
					list[i].UpdateCurrentGradientColorValue();
				}
			}
		}
		#endregion

		#region -getter & setter-
		/// <summary>
		/// Reads or writes the position on the same member the position tweens use, chosen by
		/// isTransfromPosition.
		/// </summary>
		public Vector3 GetPositionValue
		{
			set
			{
				if (isTransfromPosition==false)
				{
					GetRectTrandform().anchoredPosition3D =value;
				}
				else
				{
					this.transform.localPosition =value;
				}
			}

			get
			{
				if (isTransfromPosition==false)
				{
					return GetRectTrandform().anchoredPosition3D;
				}
				else
				{
					return this.transform.localPosition;
				}
				
			}
		}

		public Vector2 GetUiRectSizeValue
		{
			set
			{
				GetRectTrandform().sizeDelta =value;
			}
			
			get
			{
				return GetRectTrandform().sizeDelta;
			}
		}

		/// <summary>
		/// Local Euler angles as Unity reports them; the values read back are normalized to 0
		/// through 360.
		/// </summary>
		public Vector3 GetRotationValue
		{
			set
			{
				this.transform.localEulerAngles =value;
			}
			
			get
			{
				return this.transform.localEulerAngles;
			}
		}

		public Vector3 GetScaleValue
		{
			set
			{
				this.transform.localScale =value;
			}
			
			get
			{
				return this.transform.localScale;
			}
		}
	
		public Color GetColorValue
		{
			set
			{
				if(!isSprite) GetImage().color=value;
				else GetSpriteRender().color=value;
			}
		
			get
			{
				if(!isSprite) return GetImage().color;
				else return GetSpriteRender().color;
			}
		}
	
		/// <summary>
		/// Requires an existing CanvasGroup; it does not add one.
		/// </summary>
		public float AlphaValue
		{
			set
			{
				GetCanvasGroup().alpha =value;
			}
			
			get
			{
				return GetCanvasGroup().alpha;
			}
		}

		/// <summary>
		/// Write-only. Setting it updates currentGradient and immediately repaints the color from
		/// the gradient.
		/// </summary>
		public float GradientValue
		{
			set
			{
				currentGradient = value;
				this.UpdateCurrentGradientColorValue ();
			}

		}
		#endregion

		#region -STATIC-
		private static void AddTweenToList(UITween item)
		{
			// The Contains check keeps each instance in the list at most once across repeated
			// OnEnable calls. Both Contains and Remove scan the list linearly.
			if(!totalTweenList.Contains(item)) totalTweenList.Add(item);
		}
	
		private static void RemoveTweenFromList(UITween item)
		{
			if(totalTweenList.Contains(item)) totalTweenList.Remove(item);
		}
	
		/// <summary>
		/// True if any enabled instance with this name is mid-tween. Disabled instances are not in
		/// the list and therefore count as not tweening.
		/// </summary>
		public static bool GetIsTweening(string tweenId)
		{
			if(tweenId == string.Empty) return false;
		
			for (int i = 0; i < totalTweenList.Count; i++) {
				if(totalTweenList[i].tweenName == tweenId && totalTweenList[i].isTweening == true) {
					return true;
				}
			}
		
			return false;
		}

		/// <summary>
		/// withoutTween picks the instant path. For showFlag it calls SetTweenTarget, which jumps
		/// to the show-target state, not to the show-start state.
		/// </summary>
		public static void ToggleToState(string tweenName,bool showFlag,bool ingorePreState = true,bool withoutTween = false)
		{
			if(showFlag)
			{
				if(withoutTween)
					SetTweenTarget (tweenName);
				else
					ShowTween(tweenName,ingorePreState);
			}
			else
			{
				if(withoutTween)
					SetTweenHide (tweenName);
				else
					HideTween(tweenName,ingorePreState);
			}
		}

		/// <summary>
		/// Copies the list into an array and defers to the params overload.
		/// </summary>
		public static void ToggleToState(List<UITween> list,bool showFlag,bool ingorePreState = true,bool withoutTween=false)
		{
			ToggleToState (showFlag, ingorePreState, withoutTween, list.ToArray ());
		}

		public static void ToggleToState(bool showFlag,bool ingorePreState,bool withoutTween,params UITween[] array)
		{
			if(showFlag)
			{
				if(withoutTween)
					SetTweenTarget (array);
				else
					ShowTween(ingorePreState,array);
			}
			else
			{
				if(withoutTween)
					SetTweenHide (array);
				else
					HideTween(ingorePreState,array);
			}
		}

		#region Show

		/// <summary>
		/// Logs an error with the current Time.time when item is null. ingorePreState false skips
		/// instances already shown.
		/// </summary>
		public static void ShowTween(UITween item,bool ingorePreState = true)
		{
			if(item != null)
			{
				if(ingorePreState || !item.isShow)
					item.Show();
			}else
			{
				Debug.LogError("Target Item is null. --> " + Time.time);
			}
		
			return;
		}

		public static void ShowTween(List<string> list,bool ingorePreState = true)
		{
			ShowTween(ingorePreState,list.ToArray());
		}

		public static void ShowTween(bool ingorePreState,params string[] array)
		{
			for (int i = 0; i < array.Length; i++) {
				ShowTween(array[i],ingorePreState);
			}
		}

		/// <summary>
		/// Outside play mode it searches the scene with FindObjectsOfType, which finds only active
		/// objects, and calls Show on every match regardless of ingorePreState.
		/// </summary>
		public static void ShowTween(string tweenId,bool ingorePreState = true)
		{
		
			if(tweenId == string.Empty) return;
		
			if(!Application.isPlaying)
			{
				UITween[] editorUITween = GameObject.FindObjectsOfType<UITween>();
				for (int i = 0; i < editorUITween.Length; i++) {
					if(editorUITween[i].tweenName == tweenId) {
						editorUITween[i].Show();
					}
				}
				return;
			}
		
			// In play mode only registered, that is enabled, instances are matched.
			for (int i = 0; i < totalTweenList.Count; i++) {
				if(totalTweenList[i].tweenName == tweenId) {
					if(ingorePreState || !totalTweenList[i].isShow)
						totalTweenList[i].Show();
				}
			}
		}

		public static void ShowTween(List<UITween> list,bool ingorePreState = true)
		{
			ShowTween(ingorePreState,list.ToArray());
		}

		public static void ShowTween(bool ingorePreState,params UITween[] array)
		{
			for (int i = 0; i < array.Length; i++) {
				if(array[i] !=null)
				{
					if(ingorePreState || !array[i].isShow)
						array[i].Show();
				}
			}
		}
		#endregion

		#region Hide
		/// <summary>
		/// Logs an error on null. ingorePreState false skips instances already hidden.
		/// </summary>
		public static void HideTween(UITween item,bool ingorePreState = true)
		{
			if(item != null)
			{
				if(ingorePreState || !item.isHide)
					item.Hide();
			}else
			{
				Debug.LogError("Target Item is null. --> " + Time.time);
			}

		}
	
		public static void HideTween(List<string> list,bool ingorePreState = true)
		{
			HideTween(ingorePreState,list.ToArray());
		}

		public static void HideTween(bool ingorePreState,params string[] array)
		{
			for (int i = 0; i < array.Length; i++) {
				HideTween(array[i],ingorePreState);
			}
		}

		/// <summary>
		/// Same lookup as ShowTween(string), calling Hide on the matches.
		/// </summary>
		public static void HideTween(string tweenId,bool ingorePreState = true)
		{
		
			if(tweenId == string.Empty) return;
		
			if(!Application.isPlaying)
			{
				UITween[] editorUITween = GameObject.FindObjectsOfType<UITween>();
				for (int i = 0; i < editorUITween.Length; i++) {
					if(editorUITween[i].tweenName == tweenId) {
						editorUITween[i].Hide();
					}
				}
				return;
			}
		
			for (int i = 0; i < totalTweenList.Count; i++) {
				if(totalTweenList[i].tweenName == tweenId) {
					if(ingorePreState || !totalTweenList[i].isHide)
						totalTweenList[i].Hide();
				}
			}
		}

		public static void HideTween(List<UITween> list,bool ingorePreState = true)
		{
			HideTween(ingorePreState,list.ToArray());
		}

		public static void HideTween(bool ingorePreState,params UITween[] array)
		{
			for (int i = 0; i < array.Length; i++) {
				if(array[i] !=null)
				{
					if(ingorePreState || !array[i].isHide)
						array[i].Hide();
				}
			}
		}
		#endregion
	
		#region ForTarget
		/// <summary>
		/// Logs an error on null, otherwise jumps the instance to its show-start state.
		/// </summary>
		public static void SetTweenShow(UITween item)
		{
			if(item != null)
				item.SetShow();
			else
			{
				Debug.LogError("Target Item is null. --> " + Time.time);
			}
		}

		public static void SetTweenShow(List<string> list)
		{
			SetTweenShow(list.ToArray());
		}
	
		public static void SetTweenShow(params string[] array)
		{
			for (int i = 0; i < array.Length; i++) {
				SetTweenShow(array[i]);
			}
		}
	
		/// <summary>
		/// Instantly puts every instance with this name into its show-start state.
		/// </summary>
		public static void SetTweenShow(string tweenId)
		{
		
			if(tweenId == string.Empty) return;
		
			if(!Application.isPlaying)
			{
				UITween[] editorUITween = GameObject.FindObjectsOfType<UITween>();
				for (int i = 0; i < editorUITween.Length; i++) {
					if(editorUITween[i].tweenName == tweenId) {
						editorUITween[i].SetShow();
					}
				}editorUITween = GameObject.FindObjectsOfType<UITween>();
				for (int i = 0; i < editorUITween.Length; i++) {
					if(editorUITween[i].tweenName == tweenId) {
						editorUITween[i].SetShow();
					}
				}
				
				return;
			}
			// The list is copied, because a member whose root is deactivated leaves the list.
			UITween[] groupTweens = totalTweenList.ToArray();
			for (int i = 0; i < groupTweens.Length; i++) {
				if(groupTweens[i].tweenName == tweenId) {
					groupTweens[i].SetShow();
				}
			}
		}

		public static void SetTweenShow(List<UITween> list)
		{
			SetTweenShow(list.ToArray());
		}
	
		public static void SetTweenShow(params UITween[] array)
		{
			for (int i = 0; i < array.Length; i++) {
				if(array[i] !=null)
				{
					array[i].SetShow();
				}
			}
		}
	
		/// <summary>
		/// Logs an error on null, otherwise jumps the instance to its show-target state.
		/// </summary>
		public static void SetTweenTarget(UITween item)
		{
			if(item != null)
				item.SetTarget();
			else
			{
				Debug.LogError("Target Item is null. --> " + Time.time);
			}
		}

		public static void SetTweenTarget(List<string> list)
		{
			SetTweenTarget(list.ToArray());
		}
	
		public static void SetTweenTarget(params string[] array)
		{
			for (int i = 0; i < array.Length; i++) {
				SetTweenTarget(array[i]);
			}
		}
	
		/// <summary>
		/// Instantly puts every matching instance into its show-target state. Outside play mode it
		/// searches the scene instead of the list.
		/// </summary>
		public static void SetTweenTarget(string tweenId)
		{
		
			if(tweenId == string.Empty) return;
		
			if(!Application.isPlaying)
			{
				UITween[] editorUITween = GameObject.FindObjectsOfType<UITween>();
				for (int i = 0; i < editorUITween.Length; i++) {
					if(editorUITween[i].tweenName == tweenId) {
						editorUITween[i].SetTarget();
					}
				}editorUITween = GameObject.FindObjectsOfType<UITween>();
				for (int i = 0; i < editorUITween.Length; i++) {
					if(editorUITween[i].tweenName == tweenId) {
						editorUITween[i].SetTarget();
					}
				}
				
				return;
			}
			for (int i = 0; i < totalTweenList.Count; i++) {
				if(totalTweenList[i].tweenName == tweenId) {
					totalTweenList[i].SetTarget();
				}
			}
		}

		public static void SetTweenTarget(List<UITween> list)
		{
			SetTweenTarget(list.ToArray());
		}
	
		public static void SetTweenTarget(params UITween[] array)
		{
			for (int i = 0; i < array.Length; i++) {
				if(array[i] !=null)
				{
					array[i].SetTarget();
				}
			}
		}
	
		/// <summary>
		/// Logs an error on null, otherwise jumps the instance to its hide state and raises
		/// TweenOverEvent.
		/// </summary>
		public static void SetTweenHide(UITween item)
		{
			if(item != null)
				item.SetHide();
			else
			{
				Debug.LogError("Target Item is null. --> " + Time.time);
			}
		}


		public static void SetTweenHide(List<string> list)
		{
			SetTweenHide(list.ToArray());
		}
	
		public static void SetTweenHide(params string[] array)
		{
			for (int i = 0; i < array.Length; i++) {
				SetTweenHide(array[i]);
			}
		}
	
		/// <summary>
		/// Instantly puts every matching instance into its hide state, raising each one's
		/// TweenOverEvent.
		/// </summary>
		public static void SetTweenHide(string tweenId)
		{
		
			if(tweenId == string.Empty) return;
		
			if(!Application.isPlaying)
			{
				UITween[] editorUITween = GameObject.FindObjectsOfType<UITween>();
				for (int i = 0; i < editorUITween.Length; i++) {
					if(editorUITween[i].tweenName == tweenId) {
						editorUITween[i].SetHide();
					}
				}UITween[] hiddenUITween = editorUITween;
				editorUITween = GameObject.FindObjectsOfType<UITween>();
				for (int i = 0; i < editorUITween.Length; i++) {
					// The second pass hides only elements the first pass did not find.
					if(editorUITween[i].tweenName == tweenId && System.Array.IndexOf(hiddenUITween, editorUITween[i]) < 0) {
						editorUITween[i].SetHide();
					}
				}
				
				return;
			}
			// The list is copied, because a member whose root is deactivated leaves the list.
			UITween[] groupTweens = totalTweenList.ToArray();
			for (int i = 0; i < groupTweens.Length; i++) {
				if(groupTweens[i].tweenName == tweenId) {
					groupTweens[i].SetHide();
				}
			}
		}

		public static void SetTweenHide(List<UITween> list)
		{
			SetTweenHide(list.ToArray());
		}
	
		/// <summary>
		/// Skips null entries and applies SetHide to the rest in array order.
		/// </summary>
		public static void SetTweenHide(params UITween[] array)
		{
			for (int i = 0; i < array.Length; i++) {
				if(array[i] !=null)
				{
					array[i].SetHide();
				}
			}
		}
		#endregion
		#endregion
	}
}
#pragma warning restore 0108
