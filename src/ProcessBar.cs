/*
 * Animates a progress display. Fill rounds a value to a multiple of unit and stores it as the
 * target. Each Update then moves the shown value toward that target, by Lerp or by fixed-size
 * steps scaled by unscaled frame time. ShowProcess maps the shown value onto whichever optional
 * elements are assigned: image fill, a follower, position, rotation, scale, canvas alpha and
 * color.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class ProcessBar : MonoBehaviour
{
    [SerializeField]
    [Range(0, 1)]
    float targetProcess;
    public bool withoutTween;
    public bool useLerp;
    public Image slotImage;
    public Transform positionIndicator;
    public Vector3 startPosition;
    public Vector3 endPosition;
    public Transform rotationIndicator;
    public Vector3 startEuler;
    public Vector3 endEuler;
    public Transform scaleIndicator;
    public Vector3 startScale;
    public Vector3 endScale;

    public Image colorIndication;
    public Color startColor;
    public Color endColor;

    [SerializeField]
    float currentProces = -1;
    public float tweenMoveSpeed = 100;
    public float unit = 0.001f;

    public Transform followImg;
    public RectTransform soltRectTransform;
    public float soltWidth;

    public CanvasGroup canvasGroupAlphaIndication;
    public Vector2 fillAcountRange = new Vector2(0, 1);
    public Vector2 alphaValues = new Vector2(0, 1);
    public void Fill(float value)
    {
        if (unit <= 0) { unit = 0.001f; }
        // Example with unit 0.001: value 0.12345 gives RoundToInt(123.45) = 123, so the target
        // becomes 0.123.
        targetProcess = unit * Mathf.RoundToInt(value / unit);
        FreshProcess();
    }
    public void Update()
    {
        // In tween mode this refreshes every frame, even after arriving; without tween it
        // refreshes only when the target differs, such as after an inspector edit.
        if (!withoutTween || currentProces != targetProcess)
        {
            FreshProcess();
        }          
    }

    public void FreshProcess()
    {
        // Outside play mode the value is set directly.
        if (currentProces < 0 || withoutTween || !Application.isPlaying)//如果不是在移动
        {            
            currentProces = targetProcess;
        }
        else
        {
            if (useLerp)
            {
                // Lerp clamps its factor to 1, so with speed 100 and a 0.016 s frame (factor 1.6)
                // the target is reached in one frame.
                currentProces = Mathf.Lerp(currentProces, targetProcess, tweenMoveSpeed * Time.unscaledDeltaTime);
            }
            else
            {
                currentProces = Mathf.MoveTowards(currentProces, targetProcess, tweenMoveSpeed * Time.unscaledDeltaTime);
            }
        }
        ShowProcess(currentProces);
    }

    public void ShowProcess(float value)
    {
        if (slotImage != null)
        {           
            slotImage.fillAmount = Mathf.Lerp(fillAcountRange.x, fillAcountRange.y, value);
            if (followImg != null)
            {
                if (soltRectTransform == null)
                {
                    soltRectTransform = slotImage.GetComponent<RectTransform>();
                }
                // The follower sits in the slot's local space at x = startPosition.x + soltWidth *
                // fillAmount. For example, -100 + 200 * 0.5 gives 0.
                followImg.transform.position = soltRectTransform.TransformPoint(new Vector3(startPosition.x + soltWidth * slotImage.fillAmount, 0, 0));
            }
        }
        if (positionIndicator != null)
        {
            positionIndicator.localPosition = Vector3.Lerp(startPosition, endPosition, value);
        }
        if (rotationIndicator != null)
        {
            rotationIndicator.localEulerAngles = Vector3.Lerp(startEuler, endEuler, value);
        }
        if (scaleIndicator != null)
        {
            scaleIndicator.localScale = Vector3.Lerp(startScale, endScale, value);
        }
        if (canvasGroupAlphaIndication != null)
        {
            canvasGroupAlphaIndication.alpha = Mathf.Lerp(alphaValues.x, alphaValues.y, value);
        }
        if (colorIndication != null)
        {
            colorIndication.color = Color.Lerp(startColor, endColor, value);
        }
    }
    public static void Fill(ProcessBar item, float value)
    {
        if (item == null) { return; }
        item.Fill(value);
    }
    public static void Fill(ProcessBar[] list, float value)
    {
        if (list == null || list.Length == 0) { return; }
        for (int i = 0; i < list.Length; i++)
        {
            Fill(list[i], value);
        }
    }
    public static void Fill(List<ProcessBar> list, float value)
    {
        if (list == null || list.Count == 0) { return; }
        // Copies the list to reuse the array overload.
        Fill(list.ToArray(), value);
    }

}
