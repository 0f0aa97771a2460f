/*
 * Shows and hides registered item groups by how far each group's pivot is from a target pivot,
 * measured on the horizontal plane. Groups join through AddItem. CheckItems walks the list, either
 * every frame from Update or every updateTime seconds from a coroutine, depending on isUseUpdate.
 * It activates a group's objects when the distance is below maxShowDistance and deactivates them
 * otherwise. The static instance is set in Awake so that groups can register from their Start.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using FluffyUnderware.Curvy;

public class EnvirenmentNpcManager : MonoBehaviour {
    private static EnvirenmentNpcManager _instance;

    public Camera targetCamera;
    public Transform targetPivot;
    public List<CurvySpline> curvylists;
    public List<NpcPerson> npcs;
    public float maxShowDistance = 100;
    private Vector3 offset = Vector3.zero;
    public List<EnvirenmentNpcItems> npcItemsList = new List<EnvirenmentNpcItems>();

    public bool isUseUpdate = true;
    public float updateTime = 1f;
    public static EnvirenmentNpcManager GetInstance()
    {
        return _instance;
    }
    void Awake()
    {
        _instance = this;
    }

    void Start () {
        // The choice between per-frame and timed checks is read once here. Turning isUseUpdate off
        // later stops the Update checks but does not start the coroutine.
        if (!isUseUpdate)
            StartCoroutine(UpdateCheck());
    }

    void Update()
    {
        if (isUseUpdate)
        {
            if (_instance == null)
                _instance = this;

            CheckItems();
        }
    }

    IEnumerator UpdateCheck()
    {
        // Ends at the first pass after the component is disabled, and is not restarted on
        // re-enable because it is started only from Start.
        while(enabled)
        {
            CheckItems();
            yield return new WaitForSeconds(updateTime);
        }
    }

    [ContextMenu("CheckItems")]
    public void CheckItems()
    {
        // Falls back to the main camera and then to that camera's transform; with neither, nothing
        // is toggled.
        if (targetCamera == null)
            targetCamera = Camera.main;
        if (targetPivot == null && targetCamera != null)
            targetPivot = targetCamera.transform;

        if (targetPivot == null)
            return;

        for(int i = 0;i < npcItemsList.Count;i ++)
        {
            // Destroyed or missing groups are dropped from the list, and i-- keeps the index on
            // the element that shifted into this slot.
            if (npcItemsList[i] == null)
            {
                npcItemsList.RemoveAt(i);
                i--;
                continue;
            }
            
            // Height is zeroed so only horizontal distance counts: pivots at (0,0,0) and
            // (30,50,40) are 50 apart, so the group is shown when maxShowDistance is 100.
            offset = targetPivot.transform.position - npcItemsList[i].pivot.position;
            offset.y = 0;

            ToggleItems(npcItemsList[i], offset.magnitude < maxShowDistance);
        }
    }

    public void AddItem(EnvirenmentNpcItems item)
    {
        // Duplicates are ignored, and a missing pivot falls back to the group's own transform so
        // CheckItems can read its position.
        if (!npcItemsList.Contains(item))
        {
            if (item.pivot == null)
                item.pivot = item.transform;

            npcItemsList.Add(item);
        }
    }

    public void ToggleItems(EnvirenmentNpcItems item, bool flag)
    {
        if (item == null)
            return;

        for(int i = 0;i < item.items.Count; i ++)
        {
            ToggleItems(item.items[i], flag);
        }
    }

    public static void ToggleItems(GameObject item, bool flag)
    {
        if (item != null)
        {
            // SetActive is called only when the state differs, so repeated checks at an unchanged
            // distance do no work.
            if (item.activeSelf != flag)
            {
                item.SetActive(flag);
            }
        }
    }

    public void ResetTargetCurvy()
    {
        // Pairs npcs and curvylists by index and sends each NPC to the first visible control point
        // of the spline at the same index; curvylists needs at least as many entries as npcs.
        for (int i = 0; i < npcs.Count; i++)
        {
            npcs[i].targetCurvy = curvylists[i].FirstVisibleControlPoint;
        }
    }
}
