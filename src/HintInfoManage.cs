/*
 * Fades the screen through one static instance: Awake registers the latest instance, and
 * PlayBlackEffect chains DOTween delayed calls so each step starts when the previous one ends.
 * Without an instance the fades are skipped, but the callbacks still run on time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

namespace LPHintInfo
{
    /// <summary>
    /// Black overlay: PlayBlackEffect fades the screen to black, runs onBlack, holds, fades back
    /// and runs onEnd.
    /// </summary>
    public class HintInfoManage : MonoBehaviour
    {
        public Image blackImage;
        static HintInfoManage single;

        void Awake()
        {
            single = this;
        }

        /// <summary>
        /// With the defaults, onBlack runs at 0.5 s, the fade back starts at 0.7 s and onEnd runs
        /// at 1.2 s; onEnd may be null.
        /// </summary>
        public static void PlayBlackEffect(Action onBlack, Action onEnd = null, float fadeTime = 0.5f, float holdTime = 0.2f)
        {
            Fade(1, fadeTime);
            DOVirtual.DelayedCall(fadeTime, () =>
            {
                onBlack();
                DOVirtual.DelayedCall(holdTime, () =>
                {
                    Fade(0, fadeTime);
                    DOVirtual.DelayedCall(fadeTime, () =>
                    {
                        if (onEnd != null)
                        {
                            onEnd();
                        }
                    });
                });
            });
        }

        static void Fade(float alpha, float time)
        {
            if (single != null)
            {
                single.blackImage.DOColor(new Color(0, 0, 0, alpha), time);
            }
        }
    }
}
