using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Root of a level prefab. LoadAsset builds the level from its node data as children of this
/// transform, then starts the first mission node once every node's Start has run MissionInit.
/// </summary>
public class EasyPrefabNode : MonoBehaviour
{
    /// <summary>
    /// Builds the level in Start. Callers that build it themselves clear this right after
    /// Instantiate, which is why it is read in Start and not in Awake.
    /// </summary>
    public bool AutoCreat = true;

    /// <summary>
    /// Nodes in depth-first order; depth 0 hangs under this transform, depth n under the last
    /// node of depth n-1.
    /// </summary>
    public List<EasyPrefabNodeData> nodeDataList = new List<EasyPrefabNodeData>();

    void Start()
    {
        if (AutoCreat)
        {
            LoadAsset();
        }
    }

    public void LoadAsset()
    {
        List<Transform> parents = new List<Transform>();
        parents.Add(transform);
        for (int i = 0; i < nodeDataList.Count; i++)
        {
            EasyPrefabNodeData data = nodeDataList[i];
            GameObject node = data.prefab != null ? Instantiate(data.prefab) : new GameObject();
            node.name = data.name;
            node.transform.SetParent(parents[data.depth], false);
            node.transform.localPosition = data.position;
            node.transform.localEulerAngles = data.angle;
            node.transform.localScale = data.scale;
            // A node's children follow it directly, so it becomes the parent of depth + 1.
            parents.RemoveRange(data.depth + 1, parents.Count - data.depth - 1);
            parents.Add(node.transform);

            EasyPrefabExData exData = node.GetComponent<EasyPrefabExData>();
            if (exData != null && data.exData != null)
            {
                exData.SetExData(data.exData);
            }
        }
        StartCoroutine(StartRootMission());
    }

    /// <summary>
    /// Waits one frame so each node's Start has run MissionInit, then starts the first top-level
    /// mission node; the tree starts the rest.
    /// </summary>
    IEnumerator StartRootMission()
    {
        yield return null;
        for (int i = 0; i < transform.childCount; i++)
        {
            MissionNode root = transform.GetChild(i).GetComponent<MissionNode>();
            if (root != null)
            {
                root.MissionStart();
                break;
            }
        }
    }
}
