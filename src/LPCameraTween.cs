using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Moves its camera through the points of animList one after another, then calls back.
/// </summary>
public class LPCameraTween : MonoBehaviour
{
    [Serializable]
    public class CameraAnim
    {
        public Transform point;
        public float time = 2;
        public bool nowPlaying;
    }

    public List<CameraAnim> animList = new List<CameraAnim>();
    Action onComplete;
    bool isPlaying;

    public void Play(Action onComplete)
    {
        enabled = true;
        this.onComplete = onComplete;
        isPlaying = true;
        PlayStep(0);
    }

    void PlayStep(int index)
    {
        if (index >= animList.Count)
        {
            End();
            return;
        }
        CameraAnim anim = animList[index];
        anim.nowPlaying = true;
        transform.DORotate(anim.point.eulerAngles, anim.time).SetId(this);
        transform.DOMove(anim.point.position, anim.time).SetId(this).OnComplete(() =>
        {
            anim.nowPlaying = false;
            PlayStep(index + 1);
        });
    }

    public bool GetAnimationState()
    {
        return isPlaying;
    }

    /// <summary>
    /// Jumps to the last point and calls back; only the first call while playing does anything.
    /// </summary>
    public void End()
    {
        if (!isPlaying)
        {
            return;
        }
        isPlaying = false;
        DOTween.Kill(this);
        for (int i = 0; i < animList.Count; i++)
        {
            animList[i].nowPlaying = false;
        }
        if (animList.Count > 0)
        {
            transform.position = animList[animList.Count - 1].point.position;
            transform.rotation = animList[animList.Count - 1].point.rotation;
        }
        onComplete();
    }
}
