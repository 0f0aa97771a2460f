using UnityEngine;

/// <summary>
/// Level node whose position and rotation are where the user's bus spawns.
/// </summary>
public class SetCarPositionNode : EasyPrefabExData
{
}
