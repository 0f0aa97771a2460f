/*
 * Collects the world positions of every child transform, excluding its own, into StandPoints from
 * the context menu; each use appends without clearing.
 */
using UnityEngine;
using System.Collections.Generic;

public class StudentsStanPoint : MonoBehaviour
{
    public List<Vector3> StandPoints = new List<Vector3>();
    [ContextMenu("获取子点")]
    public void GetPoints()
    {
        var allPos = GetComponentsInChildren<Transform>();
        for (int i = 0; i < allPos.Length; i++)
        {
            if (allPos[i] != transform)
            {
                StandPoints.Add(allPos[i].position);
            }
        }
    }
}
