using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// The follow camera: eases behind its target with the offsets of the active named view.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public List<FollowData> cameraList = new List<FollowData>();
    public FollowData nowFollowData = new FollowData();
    /// <summary>
    /// Black overlay for the faded switches.
    /// </summary>
    public Image fadeImage;

    /// <summary>
    /// An unknown name keeps the current view. Immediately jumps to the new place instead of
    /// easing there.
    /// </summary>
    public void ChangeCameraByName(string viewName, bool immediately)
    {
        FollowData data = cameraList.Find(d => d.name == viewName);
        if (data == null)
        {
            return;
        }
        nowFollowData = data;
        if (immediately && target != null)
        {
            transform.position = GetTargetPosition();
            LookAtTarget();
        }
    }

    /// <summary>
    /// Fades to black, switches at the darkest point and fades back, fadeTime in all.
    /// </summary>
    public void ChangeCameraByNameWithFade(string viewName, float fadeTime, float delay)
    {
        DOVirtual.DelayedCall(delay + fadeTime * 0.5f, () => ChangeCameraByName(viewName, true));
        if (fadeImage != null)
        {
            fadeImage.DOColor(Color.black, fadeTime * 0.5f).SetDelay(delay).OnComplete(() => fadeImage.DOColor(Color.clear, fadeTime * 0.5f));
        }
    }

    Vector3 GetTargetPosition()
    {
        return target.position - target.forward * nowFollowData.distance + Vector3.up * nowFollowData.height;
    }

    void LookAtTarget()
    {
        transform.LookAt(target);
        transform.Rotate(nowFollowData.angle, 0, 0);
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        transform.position = Vector3.Lerp(transform.position, GetTargetPosition(), nowFollowData.positionDamping * Time.deltaTime);
        if (nowFollowData.useShake)
        {
            float shake = nowFollowData.shakeAmount;
            transform.position += new Vector3(Random.Range(-shake, shake), Random.Range(-shake, shake), Random.Range(-shake, shake));
        }
        LookAtTarget();
    }
}
