using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the bus: directs boarding and leaving at a stop. The open-door button starts the walks
/// to and from the seats BusSeatManager picks; once everyone has arrived the close-door button
/// completes the stop's mission.
/// </summary>
public class BusRoadInfo : MonoBehaviour
{
    [System.Serializable]
    public class PathInfo
    {
        public List<Transform> pathPoints = new List<Transform>();
    }

    public enum PathSortOrder
    {
        Ascending = 1,
        Descending = -1
    }

    public BusSeatManager seatManager;

    public List<PathInfo> getInPathList = new List<PathInfo>();
    public List<PathInfo> getInInverseInitPathList = new List<PathInfo>();
    public List<PathInfo> getOffPathList = new List<PathInfo>();
    public List<PathInfo> getOffInverseInitPathList = new List<PathInfo>();
    /// <summary>
    /// Door steps, one per door: the first point of each boarding door path.
    /// </summary>
    public List<Transform> inDoorPositionList = new List<Transform>();
    /// <summary>
    /// Door steps, one per door: the last point of each leaving door path.
    /// </summary>
    public List<Transform> outDoorPositionList = new List<Transform>();

    /// <summary>
    /// Seconds between two passengers starting to walk.
    /// </summary>
    public float walkInterval = 1;

    /// <summary>
    /// True while the walks of a stop are running and can be skipped.
    /// </summary>
    public bool checkFinishActionFlag;

    /// <summary>
    /// Passengers set down in this level.
    /// </summary>
    public int totalMissionPeopleCount;

    List<DancePeople> walkers = new List<DancePeople>();
    MissionNode nowNode;

    /// <summary>
    /// Riders on board / seats, for the HUD.
    /// </summary>
    public string PeopleInfoStr
    {
        get
        {
            int used = seatManager.usedSeatPositions.Count;
            return used + "/" + (used + seatManager.emptySeatPositions.Count + seatManager.forbiddenSeatPositions.Count);
        }
    }

    /// <summary>
    /// Index of the door path that holds point, or -1.
    /// </summary>
    public static int GetDoorIndex(List<PathInfo> doorPaths, Transform point)
    {
        for (int i = 0; i < doorPaths.Count; i++)
        {
            if (doorPaths[i].pathPoints.Contains(point))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// A boarding or seated rider is inside once its door step is behind it; a leaving one while
    /// the step is still ahead.
    /// </summary>
    public bool InBusSpace(DancePeople p)
    {
        bool getOff = p.walkingState == DancePeople.WalkingState.GetOff;
        float offset = p.GetDistanceOffset((getOff ? outDoorPositionList : inDoorPositionList)[p.doorIndex]);
        p.inBusSpace = getOff ? offset > 0 : offset < 0;
        return p.inBusSpace;
    }

    public void StartWalk(GetOnBusNode node)
    {
        CarParkGameRule.single.ToggleOpenDoor(true, () =>
        {
            OpenDoor(node);
            for (int i = 0; i < node.getInList.Count; i++)
            {
                node.getInList[i].doorIndex = NearestDoor(node.getInList[i].transform.position);
            }
            // The list comes back sorted like the seats, so passenger i takes seat i.
            List<BusSeatPosition> seats = seatManager.GetWalkOnSeatPositionList(ref node.getInList);
            for (int i = 0; i < seats.Count; i++)
            {
                DancePeople p = node.getInList[i];
                seats[i].people = p;
                p.HandUp();
                p.WalkToTarget(seats[i].getOnPath, DancePeople.WalkingState.GetOn, walkInterval * (i + 1));
                walkers.Add(p);
            }
            SoundsStmosphere.Instance.PlayRandomGetOnSounds();
        });
    }

    public void StartWalk(GetOffBusNode node)
    {
        CarParkGameRule.single.ToggleOpenDoor(true, () =>
        {
            OpenDoor(node);
            List<BusSeatPosition> seats = seatManager.GetWalkOffSeatPositionList(node.peopleNumber);
            for (int i = 0; i < seats.Count; i++)
            {
                DancePeople p = seats[i].people;
                seats[i].people = null;
                p.doorIndex = seats[i].getOffDoorIndex;
                // From the seat out of the door, then to a spot at the stop.
                List<Transform> path = new List<Transform>(seats[i].getOffPath);
                path.Add(node.peoplePositions.RandomGetInPosition());
                p.WalkToTarget(path, DancePeople.WalkingState.GetOff, walkInterval * i);
                node.getOutList.Add(p);
                walkers.Add(p);
            }
            totalMissionPeopleCount += seats.Count;
            SoundsStmosphere.Instance.PlayRandomGetOffSounds();
        });
    }

    /// <summary>
    /// Every walker arrives at once.
    /// </summary>
    public void SkipWalk()
    {
        for (int i = 0; i < walkers.Count; i++)
        {
            if (IsWalking(walkers[i]))
            {
                walkers[i].SkipWalk();
            }
        }
    }

    void Update()
    {
        if (!checkFinishActionFlag)
        {
            return;
        }
        bool walking = false;
        for (int i = 0; i < walkers.Count; i++)
        {
            DancePeople p = walkers[i];
            if (IsWalking(p))
            {
                walking = true;
                InBusSpace(p);
            }
            else if (p.walkingState == DancePeople.WalkingState.None && p.preWalkingState == DancePeople.WalkingState.GetOn)
            {
                // Seated: BusSeatManager keeps the rider on the seat from now on.
                p.walkingState = DancePeople.WalkingState.onVehicle;
            }
        }
        if (!walking)
        {
            walkers.Clear();
            checkFinishActionFlag = false;
            CarParkGameRule.single.ToggleSkipButton(false);
            CarParkGameRule.single.ToggleCloseButton(true, CloseDoor);
        }
    }

    bool IsWalking(DancePeople p)
    {
        return p.walkingState == DancePeople.WalkingState.GetOn || p.walkingState == DancePeople.WalkingState.GetOff;
    }

    int NearestDoor(Vector3 position)
    {
        int nearest = 0;
        for (int i = 1; i < inDoorPositionList.Count; i++)
        {
            if ((inDoorPositionList[i].position - position).magnitude < (inDoorPositionList[nearest].position - position).magnitude)
            {
                nearest = i;
            }
        }
        return nearest;
    }

    void OpenDoor(MissionNode node)
    {
        nowNode = node;
        checkFinishActionFlag = true;
        CarParkGameRule.single.CarControl = false;
        SoundsStmosphere.Instance.OpenBusDoor();
        CarParkGameRule.single.ChangeGetOnBusCamera();
        CarParkGameRule.single.ToggleSkipButton(true);
    }

    void CloseDoor()
    {
        SoundsStmosphere.Instance.CloseBusDoor();
        CarParkGameRule.single.ResetCamera();
        CarParkGameRule.single.CarControl = true;
        nowNode.MissionComplete();
    }
}
