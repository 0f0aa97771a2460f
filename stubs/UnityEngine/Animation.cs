// Stand-in for Unity's Animator and Gradient: animator state names and bool parameters, IK goal names; gradients evaluated linearly between keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string m_State = "", m_Next = "";
        float m_FadeEnd;
        public float speed = 1f;

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { m_State = stateName; m_Next = ""; }
        // The fade runs for the given seconds; meanwhile the new state is the next one.
        public void CrossFade(string stateName, float transitionDuration)
        {
            // Unity's CrossFade reads the duration as a fraction of the state's length; here it is
            // seconds.
            m_Next = stateName;
            m_FadeEnd = Time.time + transitionDuration;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { Settle(); return new AnimatorStateInfo(m_State); }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { Settle(); return new AnimatorStateInfo(m_Next); }
        void Settle() { if (m_Next != "" && Time.time >= m_FadeEnd) { m_State = m_Next; m_Next = ""; } }

        public void SetBool(string name, bool value) { bools[name] = value; }
        /// <summary>
        /// An unset parameter reads false; Unity also logs a warning that it does not exist.
        /// </summary>
        public bool GetBool(string name) { bool v; bools.TryGetValue(name, out v); return v; }
    }

    public struct AnimatorStateInfo
    {
        readonly string m_Name;
        internal AnimatorStateInfo(string name) { m_Name = name; }
        public bool IsName(string name) { return !string.IsNullOrEmpty(m_Name) && (name == m_Name || name == "Base Layer." + m_Name); }
    }

    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }
    public enum AvatarIKHint { LeftKnee = 0, RightKnee = 1, LeftElbow = 2, RightElbow = 3 }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color; public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha, time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    // A new gradient is opaque white, as in Unity.
    [Serializable]
    public class Gradient
    {
        /// <summary>
        /// Unity's colorKeys and alphaKeys are properties that return copies; these are fields, so
        /// editing an array element here changes the gradient.
        /// </summary>
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
        public Color Evaluate(float time)
        {
            Color c = Color.white;
            for (int i = 0; i < colorKeys.Length; i++)
            {
                if (time < colorKeys[i].time)
                {
                    c = i == 0 ? colorKeys[0].color : Color.Lerp(colorKeys[i - 1].color, colorKeys[i].color, (time - colorKeys[i - 1].time) / (colorKeys[i].time - colorKeys[i - 1].time));
                    break;
                }
                c = colorKeys[i].color;
            }
            c.a = new AnimationCurve(Array.ConvertAll(alphaKeys, k => new Keyframe(k.time, k.alpha))).Evaluate(time);
            return c;
        }
    }
}
