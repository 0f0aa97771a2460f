/*
 * Serializable settings that pair an Animator IK goal or hint with a target transform, a weight
 * and an on/off flag. They hold data only.
 */
using ExtensityMethodLibrary;
using UnityEngine;

[System.Serializable]
public class IKConfigure {
    public bool ikActive = false;
    public AvatarIKGoal targetIk = AvatarIKGoal.LeftFoot;
    public Transform targetTransform;
    public float weight = 1f;
}


[System.Serializable]
public class IKHintConfigure {
    public bool ikActive = false;
    public AvatarIKHint targetIkHint;
    public Transform targetTransform;
    public float weight = 1f;
}
