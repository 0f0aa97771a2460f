/*
 * Describes an area made of box colliders and answers whether a position lies inside any of them,
 * using TrafficNavigation.CheckInRange for each box. Child colliders and renderers are gathered
 * from the editor menu, and their visibility serves as a gizmo. At Start, the renderers and
 * colliders are turned off, and the menu toggle flips both together.
 */
using System.Collections.Generic;
using UnityEngine;
public class TrafficNavigationSpecialAreaRange : MonoBehaviour
{
    public List<BoxCollider> areaRangeList = new List<BoxCollider>();
    public List<Renderer> renderList = new List<Renderer>();

    protected virtual void Start()
    {
        ToggleGizmoItems(false);
    }
    public bool CheckInArea(Vector3 position, bool ignoreUp)
    {
        // Stops at the first box that contains the point; an empty list gives false.
        bool inArea = false;
        for (int i = 0; i < areaRangeList.Count; i++)
        {
            inArea = TrafficNavigation.CheckInRange(areaRangeList[i], position, ignoreUp);
            if (inArea)
                break;
        }
        return inArea;
    }
    [ContextMenu("GetAreaRangeList")]
    public void GetAreaRangeList()
    {
        areaRangeList.Clear();
        areaRangeList.AddRange(gameObject.GetComponentsInChildren<BoxCollider>());
        renderList.Clear();
        renderList.AddRange(gameObject.GetComponentsInChildren<Renderer>());
    }

    [ContextMenu("ToggleGizmoItems")]
    protected void ToggleGizmoItems()
    {
        bool currentState = false;
        // The current state is read from the first renderer, or from the first collider when there
        // are no renderers.
        if (renderList.Count > 0 && renderList[0] != null)
        {
            currentState = renderList[0].enabled;
        }
        else if (areaRangeList.Count > 0 && areaRangeList[0] != null)
        {
            currentState = areaRangeList[0].enabled;
        }
        ToggleGizmoItems(!currentState);
    }
    protected void ToggleGizmoItems(bool flag)
    {
        for (int i = 0; i < renderList.Count; i++)
        {
            renderList[i].enabled = flag;
        }
        // While playing, colliders can be switched off but not back on; in the editor they follow
        // flag.
        if (!Application.isPlaying || !flag)
        {
            for (int i = 0; i < areaRangeList.Count; i++)
            {
                areaRangeList[i].enabled = flag;
            }
        }
    }
}
