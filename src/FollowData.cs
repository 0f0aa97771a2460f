using UnityEngine;

/// <summary>
/// One named view of the follow camera: where it sits behind and above its target.
/// </summary>
[System.Serializable]
public class FollowData
{
    public string name;
    public float distance = 10;
    public float height = 5;
    /// <summary>
    /// Extra downward tilt in degrees.
    /// </summary>
    public float angle;
    public float positionDamping = 3;
    public bool useShake;
    public float shakeAmount = 0.1f;
}
