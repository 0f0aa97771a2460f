using UnityEngine;

/// <summary>
/// Level node for a stop where passengers both leave and board; the level collects it with the
/// other stops.
/// </summary>
public class GetOnAndOffBusNode : MissionNode
{
}
