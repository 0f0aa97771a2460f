using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The level's targets for the arrow and its three in-level missions: finish within g1st, g2st
/// and g3st. A mission fails when the clock passes its limit and is met when the level is won
/// in time; each result opens or closes its star and shows its text.
/// </summary>
public class InGameMission : MonoBehaviour
{
    /// <summary>
    /// Stops of the mission tree; each adds itself when it starts.
    /// </summary>
    public List<Transform> mainTarget = new List<Transform>();
    /// <summary>
    /// Targets the arrow shows in red when it is switched to look at others.
    /// </summary>
    public List<Transform> otherTarget = new List<Transform>();

    public float firstCameraKeepTime;

    /// <summary>
    /// Star icons of missions 0..2 (g1st..g3st).
    /// </summary>
    public GameObject[] stars;
    public bool[] starOpen = new bool[3];
    bool[] decided = { true, true, true };
    float[] timeLimits = new float[3];

    public void InitData(GDELevelDataData level)
    {
        timeLimits = new float[] { level.g1st, level.g2st, level.g3st };
        for (int i = 0; i < 3; i++)
        {
            starOpen[i] = true;
            decided[i] = false;
        }
        mainTarget.Clear();
        FreashStars();
    }

    void Update()
    {
        CarParkGameRule rule = CarParkGameRule.single;
        if (rule == null || rule.isFreeMode || rule.isFail)
        {
            return;
        }
        for (int i = 0; i < 3; i++)
        {
            if (decided[i])
            {
                continue;
            }
            if (rule.time >= timeLimits[i])
            {
                decided[i] = true;
                rule.FailInGameMission(i);
            }
            else if (rule.isWin)
            {
                decided[i] = true;
                rule.CompleteInGameMission(i);
            }
        }
    }

    /// <summary>
    /// The nearest target still running, from the main stops or, with lookOther, from the other
    /// targets; null when there is none.
    /// </summary>
    public Transform GetNearestTarget(Transform from, bool lookOther)
    {
        List<Transform> targets = lookOther ? otherTarget : mainTarget;
        Transform nearest = null;
        float minDistance = float.MaxValue;
        for (int i = 0; i < targets.Count; i++)
        {
            if (targets[i] == null || !targets[i].gameObject.activeInHierarchy)
            {
                continue;
            }
            MissionNode node = targets[i].GetComponent<MissionNode>();
            if (node != null && !node.isActive)
            {
                continue;
            }
            float distance = (targets[i].position - from.position).magnitude;
            if (distance < minDistance)
            {
                minDistance = distance;
                nearest = targets[i];
            }
        }
        return nearest;
    }

    public void OpenStar(int i)
    {
        starOpen[i] = true;
    }

    public void CloseStar(int i)
    {
        starOpen[i] = false;
    }

    public string SucceedInfo(int i)
    {
        return "Mission complete: finished within " + CarParkGameRule.single.uiCtrl.GetTimeString(timeLimits[i]);
    }

    public string FailInfo(int i)
    {
        return "Mission failed: not finished within " + CarParkGameRule.single.uiCtrl.GetTimeString(timeLimits[i]);
    }

    public void FreashStars()
    {
        for (int i = 0; i < stars.Length && i < starOpen.Length; i++)
        {
            stars[i].SetActive(starOpen[i]);
        }
    }
}
