/*
 * Assigns bus seats to passengers and orders them for boarding and leaving. Seats live in three
 * shared lists (empty, used and forbidden), and a seat moves between them as GetSeatPositionList
 * picks it. GetSeatPositionArray fills the empty list, and then CaculateSeatInfo must run so each
 * seat knows its door, path and row indices and its full walking paths.
 * ForbiddenSeatsWithPercentValue needs those paths for its length sort. At boarding,
 * GetWalkOnSeatPositionList spreads people over doors by seat capacity and returns seats matched
 * index for index to the re-sorted people, and Update then eases each seated occupant toward its
 * seat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

public class BusSeatManager : MonoBehaviour
{

    /// <summary>
    /// 禁用座位的比例
    /// </summary>
    public float forbiddenSeatPercentValue;

    /// <summary>
    /// 巴士路径
    /// </summary>
    public BusRoadInfo roadInfo;

    /// <summary>
    /// 上车排序顺序
    /// </summary>
    public BusRoadInfo.PathSortOrder getOnPathSortOrder = BusRoadInfo.PathSortOrder.Ascending;

    /// <summary>
    /// 下车排序顺序
    /// </summary>
    public BusRoadInfo.PathSortOrder getOffPathSortOrder = BusRoadInfo.PathSortOrder.Descending;

    /// <summary>
    /// 空闲的座位
    /// </summary>
    public List<BusSeatPosition> emptySeatPositions = new List<BusSeatPosition>();

    /// <summary>
    /// 已占用的座位
    /// </summary>
    public List<BusSeatPosition> usedSeatPositions = new List<BusSeatPosition>();

    /// <summary>
    /// 被禁用的座位
    /// </summary>
    public List<BusSeatPosition> forbiddenSeatPositions = new List<BusSeatPosition>();


    /// <summary>
    /// 从门上车的路径信息
    /// </summary>
    public List<BusRoadInfo.PathInfo> getOnDoorPath = new List<BusRoadInfo.PathInfo>();

    /// <summary>
    /// 从门下车的路径信息
    /// </summary>
    public List<BusRoadInfo.PathInfo> getOffDoorPath = new List<BusRoadInfo.PathInfo>();

    /// <summary>
    /// 上车行走的路径
    /// </summary>
    public List<BusRoadInfo.PathInfo> walkOnPath = new List<BusRoadInfo.PathInfo>();

    /// <summary>
    ///下车行走的路径
    /// </summary>
    public List<BusRoadInfo.PathInfo> walkOffPath = new List<BusRoadInfo.PathInfo>();

    /// <summary>
    /// Both speeds scale Time.deltaTime into a per-frame Lerp fraction, so the pull eases out
    /// exponentially: at 3 and 60 frames per second each frame closes 5% of the remaining gap.
    /// </summary>
    public float seatedStatePositionlerpSpeed = 3f;
    public float seatedStateRotationlerpSpeed = 3f;

    void Start ()
    {
    }


	void Update ()
    {
        for (int i = 0; i < usedSeatPositions.Count; i++)
        {
            // Only occupied seats whose occupant is in the onVehicle state are steered; all others
            // are not moved here.
            if (usedSeatPositions[i].people != null && usedSeatPositions[i].people.walkingState == DancePeople.WalkingState.onVehicle)
            {
                Transform target = usedSeatPositions[i].transform;
                // The occupant heads for the seat transform until roadInfo reports it inside the
                // bus space, then for the seated pose.
                if (roadInfo.InBusSpace(usedSeatPositions[i].people))
                {
                    target = usedSeatPositions[i].seatedStatePotiion;
                }
                usedSeatPositions[i].people.transform.position = Vector3.Lerp(usedSeatPositions[i].people.transform.position, target.position, seatedStatePositionlerpSpeed * Time.deltaTime);
                usedSeatPositions[i].people.transform.rotation = Quaternion.Lerp(usedSeatPositions[i].people.transform.rotation, target.rotation, seatedStateRotationlerpSpeed * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Stores the new fraction and recomputes at once; a value of 0 or less forbids nothing, and 1
    /// or more forbids every seat still empty.
    /// </summary>
    public void ForbiddenLastSeats(float valuePercent)
    {
        forbiddenSeatPercentValue = valuePercent;
        ForbiddenSeatsWithPercentValue();
    }

    [ContextMenu("ForbiddenSeatsWithPercentValue")]
    void ForbiddenSeatsWithPercentValue()
    {
        List<BusSeatPosition> totalSeats = new List<BusSeatPosition>();
        // Returning the earlier forbidden seats first makes each call recompute from the whole
        // pool instead of stacking up; used seats are never included.
        emptySeatPositions.AddRange(forbiddenSeatPositions);
        forbiddenSeatPositions.Clear();

        totalSeats.AddRange(emptySeatPositions);
        // Seats sorted at or past this index are forbidden. With 10 pooled seats and a value of
        // 0.5, the index is (int)(10*0.5)=5, so sorted positions 5 to 9 are forbidden.
        int forbiddenIndex = (int)(totalSeats.Count * Mathf.Clamp(1 - forbiddenSeatPercentValue, 0f, 1f));
        Debug.Log("ForbiddenLastSeats : " + forbiddenSeatPercentValue + " --> total Count " + totalSeats.Count + " --> forbiddenIndex :" +forbiddenIndex);
        // Sorts by ascending combined on and off path length, so the seats with the longest walks
        // end up last and are the ones forbidden. The lengths come from SetSeatPath, so
        // CaculateSeatInfo must have run first.
        totalSeats.Sort((a, b) =>
        {
            return Math.Sign((a.getOnPathLength + a.getOffPathLength) - (b.getOnPathLength + b.getOffPathLength));
        });

        for (int i = 0; i < totalSeats.Count; i++)
        {
            BusSeatPosition seat = totalSeats[i];
            if (i >= forbiddenIndex)
            {
                forbiddenSeatPositions.Add(seat);
                emptySeatPositions.Remove(seat);
            }
        }
    }

    [ContextMenu("GetSeatPositionArray")]
    public void GetSeatPositionArray()
    {
        // Resets all three lists, so every seat component found under this object starts over as
        // empty.
        emptySeatPositions.Clear();
        usedSeatPositions.Clear();
        forbiddenSeatPositions.Clear();

        emptySeatPositions.AddRange(gameObject.GetComponentsInChildren<BusSeatPosition>());
    }


    /// <summary>
    /// 计算道路信息
    /// </summary>
    [ContextMenu("CaculateSeatInfo")]
    public void CaculateSeatInfo()
    {
        ClearNullItem(ref getOnDoorPath);
        ClearNullItem(ref getOffDoorPath);
        ClearNullItem(ref walkOnPath);
        ClearNullItem(ref walkOffPath);
        ExtensityMethod.ClearNullItem(ref emptySeatPositions);
        ExtensityMethod.ClearNullItem(ref usedSeatPositions);

        // Only empty seats are processed; seats in the used or forbidden lists keep their earlier
        // indices and paths.
        for (int i =0;i<emptySeatPositions.Count;i++)
        {
            BusSeatPosition seat = emptySeatPositions[i];
            // Each seat must be parented to a point of some walk-on and some walk-off path. If its
            // parent is in none, GetWalkPathIndex gives -1 and the list access that follows
            // throws.
            seat.targetWalkPoint = seat.transform.parent;

            seat.getOnPathIndex = GetWalkPathIndex(walkOnPath,seat.targetWalkPoint);
            // The boarding door is matched from the first point of the seat's walk-on path, and
            // the leaving door from the last point of its walk-off path.
            seat.getOnDoorIndex = GetDoorIndex(true, walkOnPath[seat.getOnPathIndex].pathPoints[0]);
            seat.getOffPathIndex = GetWalkPathIndex(walkOffPath, seat.targetWalkPoint);
            seat.getOffDoorIndex = GetDoorIndex(false, walkOffPath[seat.getOffPathIndex].pathPoints[walkOffPath[seat.getOffPathIndex].pathPoints.Count -1]);
            seat.rowIndex = GetRowIndex(seat);
            seat.name = "Seat "+ seat.rowIndex + "_" + seat.transform.GetSiblingIndex();
            // Paths are built only after the indices above are set, since GetSeatPath reads them;
            // SetSeatPath also caches each path's length.
            seat.SetSeatPath(GetSeatPath(seat, false),false);
            seat.SetSeatPath(GetSeatPath(seat, true),true);
        }
    }

    [ContextMenu("ReverseDoorIndex")]
    public void ReverseDoorIndex()
    {
        // Reversing every door and walk list here and in roadInfo renumbers the doors end to end.
        // Seat info is then rebuilt so the stored indices match the new order.
        getOnDoorPath.Reverse();
        getOffDoorPath.Reverse();
        walkOnPath.Reverse();
        walkOffPath.Reverse();
        roadInfo.getInPathList.Reverse();
        roadInfo.getInInverseInitPathList.Reverse();
        roadInfo.inDoorPositionList.Reverse();
        roadInfo.getOffPathList.Reverse();
        roadInfo.getOffInverseInitPathList.Reverse();
        roadInfo.outDoorPositionList.Reverse();
        CaculateSeatInfo();
    }

    /// <summary>
    /// Works only on the point list inside each path entry, not on the entries of the list itself.
    /// </summary>
    public void ClearNullItem<T>(ref List<T> list) where T :BusRoadInfo.PathInfo
    {
        for (int j =0;j<list.Count;j++)
        {
            ExtensityMethod.ClearNullItem(ref list[j].pathPoints);
        }
    }

    /// <summary>
    /// The row is the position of the seat's walk point among all walk-on path points laid end to
    /// end, so seats sharing a walk point share a row. With paths of 3 and 4 points and the target
    /// at index 2 of the second, the row is 3+2=5. There is no break, so a point listed twice takes
    /// its later position; the result is -1 for a null seat or an absent point.
    /// </summary>
    public int GetRowIndex(BusSeatPosition seatPosition)
    {
        int index = -1;
        if (seatPosition != null)
        {
            int i = 0;
            for (int j = 0; j < walkOnPath.Count; j++)
            {
                for (int k = 0; k < walkOnPath[j].pathPoints.Count; k++)
                {
                    if (walkOnPath[j].pathPoints[k] == seatPosition.targetWalkPoint)
                    {
                        index = i;
                    }
                    i++;
                }
            }
        }
        return index;
    }

    /// <summary>
    /// The boarding path is the door's path points, then the walk-on path from its start up to and
    /// including the seat's walk point, then the seat itself; for walk-on [A,B,C,D] with target C
    /// it ends A,B,C,seat. The leaving path is the walk-off path from the walk point to its end,
    /// then the leaving door's points.
    /// </summary>
    private List<Transform> GetSeatPath(BusSeatPosition seatPosiiton, bool getOnFlag)
    {
        List<Transform> resultList = new List<Transform>();
        if (getOnFlag)
        {
            resultList.AddRange(getOnDoorPath[seatPosiiton.getOnDoorIndex].pathPoints);

            List<Transform> path = walkOnPath[seatPosiiton.getOnPathIndex].pathPoints;
            int index = path.IndexOf(seatPosiiton.targetWalkPoint);
            for (int i=0;i< path.Count;i++)
            {
                if (i <= index)
                {
                    resultList.Add(path[i]);
                }
            }
            resultList.Add(seatPosiiton.transform);
        }
        else
        {
            List<Transform> path = walkOffPath[seatPosiiton.getOffPathIndex].pathPoints;
            int index = path.IndexOf(seatPosiiton.targetWalkPoint);
            for (int i = 0; i < path.Count; i++)
            {
                if (i >= index)
                {
                    resultList.Add(path[i]);
                }
            }
            resultList.AddRange(getOffDoorPath[seatPosiiton.getOffDoorIndex].pathPoints);
        }
        return resultList;
    }

    /// <summary>
    /// Returns the first path containing the point, or -1 when none does.
    /// </summary>
    public int GetWalkPathIndex(List<BusRoadInfo.PathInfo> walkPathList, Transform walkPathPoint)
    {
        int index = -1;
        for (int i = 0; i < walkPathList.Count; i++)
        {
            if (walkPathList[i].pathPoints.Contains(walkPathPoint))
            {
                index = i;
                break;
            }
        }
        return index;
    }


    /// <summary>
    /// 上车时，从车门进入车内，并走到保底位置的人/已经到最后一排座位的人
    /// </summary>
    /// <param name="peopleList"></param>
    /// <returns></returns>
    public List<BusSeatPosition> GetWalkOnSeatPositionList(ref List<DancePeople> peopleList)
    {
        // The scratch lists are rebuilt on every call.
        doorIndexCountList = new List<int>();
        // Each door's capacity counts both empty and forbidden seats, since GetSeatPositionList
        // may release forbidden seats when a door runs short.
        limit = CaculateDoorIndexEmmptySeatCount();
        stillNeed = new List<int>();
        resolveDoorIndex = new List<int>();

        // Sorting by requested door, then by position along roadInfo's local z, fixes which people
        // are shifted when door indices are reassigned below.
        peopleList.Sort((a, b) => 
        {
            return PeopleDoorIndexCompare(a, b);
        });

        for (int i = 0; i < getOnDoorPath.Count; i++)
        {
            doorIndexCountList.Add(0);
            stillNeed.Add(0);
        }

        // First pass: each person counts toward their requested door until its capacity is
        // reached, and the rest are tallied as overflow for that door.
        for (int i = 0; i < peopleList.Count; i++)
        {
            if (doorIndexCountList[peopleList[i].doorIndex] < limit[peopleList[i].doorIndex])
            {
                doorIndexCountList[peopleList[i].doorIndex]++;
            }
            else
            {
                stillNeed[peopleList[i].doorIndex]++;
            }
        }

        // Overflow from each door is poured into doors in ascending index order wherever capacity
        // remains, with any surplus carried on to the next door. With capacities [3,5] and 5
        // requests at door 0 and 1 at door 1, the counts start as [3,1] with 2 overflowing, and
        // door 1 absorbs them for [3,3].
        for (int i = 0; i < stillNeed.Count; i++)
        {
            if (stillNeed[i] != 0)
            {
                for (int j = 0; j < doorIndexCountList.Count; j++)
                {
                    if (stillNeed[i] > 0 && doorIndexCountList[j] < limit[j])
                    {
                        doorIndexCountList[j] += stillNeed[i];
                        if (doorIndexCountList[j] > limit[j])
                        {
                            stillNeed[i] = doorIndexCountList[j] - limit[j];
                            doorIndexCountList[j] = limit[j];
                        }
                        else
                        {
                            stillNeed[i] = 0;
                            break;
                        }
                    }
                }
            }
        }
       
        // Flattens the counts into one door index per counted person, in ascending order: [3,3]
        // gives 0,0,0,1,1,1. Applied to the sorted people, the fourth and fifth door-0 requesters
        // of that example move to door 1.
        for (int i = 0; i < doorIndexCountList.Count; i++)
        {
            for (int j = 0; j < doorIndexCountList[i]; j++)
            {
                resolveDoorIndex.Add(i);
            }
        }

       
        for (int i =0;i< resolveDoorIndex.Count;i++)
        {
            // resolveDoorIndex holds one entry per counted person; if overflow could not be placed
            // it is shorter than peopleList and the people past it get no seat.
            peopleList[i].doorIndex = resolveDoorIndex[i];
        }

        // Re-sorting puts the people in the same door order in which the seat list is built below.
        peopleList.Sort((a, b) =>
        {
            return PeopleDoorIndexCompare(a, b);
        });

        List<BusSeatPosition> resultList = new List<BusSeatPosition>();
        // Seats are gathered door by door in ascending order, each batch already in walk order, so
        // resultList[i] is the seat for peopleList[i].
        for (int i = 0; i < doorIndexCountList.Count; i++)
        {
            if (doorIndexCountList[i] > 0)
            {
                resultList.AddRange(GetSeatPositionList(true, doorIndexCountList[i],i));
            }                
        }

        for (int i = 0; i < resultList.Count; i++)
        {
            // Recursion in GetSeatPositionList can supply a seat from another door, so each
            // person's door is finally taken from the seat itself.
            peopleList[i].doorIndex = resultList[i].getOnDoorIndex;
        }

        return resultList;
    }

    /// <summary>
    /// Orders by door index ascending, then by local z ascending in roadInfo's space; Math.Sign
    /// turns the float gap into -1, 0 or 1.
    /// </summary>
    private int PeopleDoorIndexCompare(DancePeople a, DancePeople b)
    {
        int result = 0;
        if (result == 0)
        {
            if(a.doorIndex != b.doorIndex)
            {
                result = a.doorIndex - b.doorIndex;
            }
        }
        if (result == 0)
        {
            result = Math.Sign(roadInfo.transform.InverseTransformPoint(a.transform.position).z -
                roadInfo.transform.InverseTransformPoint(b.transform.position).z);
        }
        return result;
    }

    /// <summary>
    /// Counts empty plus forbidden seats per boarding door. Every seat's getOnDoorIndex must lie
    /// within the range of getOnDoorPath, or the increment throws.
    /// </summary>
    public List<int> CaculateDoorIndexEmmptySeatCount()
    {
        List<int> resultList = new List<int>();
        for (int i = 0; i < getOnDoorPath.Count; i++)
        {
            resultList.Add(0);
        }
        for (int i = 0; i < emptySeatPositions.Count; i++)
        {
            resultList[emptySeatPositions[i].getOnDoorIndex]++;
        }

        for (int i = 0; i < forbiddenSeatPositions.Count; i++)
        {
            resultList[forbiddenSeatPositions[i].getOnDoorIndex]++;
        }
        return resultList;
    }

    /// <summary>
    /// 下车时，从座位走上到火车上的位置的顺序表
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public List<BusSeatPosition> GetWalkOffSeatPositionList(int count)
    {
        // Draws from used seats with no door filter, moves the picked seats back to empty and
        // sorts them in leaving order. A count below 0 or above the used total takes every used
        // seat.
        return GetSeatPositionList(false, count);
    }

    /// <summary>
    /// Scratch state of GetWalkOnSeatPositionList, replaced at the start of each call.
    /// </summary>
    private List<int> doorIndexCountList = new List<int>();
    private List<int> limit = new List<int>();
    private List<int> stillNeed = new List<int>();
    private List<int> resolveDoorIndex = new List<int>();

    /// <summary>
    /// 获取座位
    /// </summary>
    /// <param name="getOnFlag"></param>
    /// <param name="count"></param>
    /// <param name="doorIndex"></param>
    /// <returns></returns>
    public List<BusSeatPosition> GetSeatPositionList(bool getOnFlag, int count, int doorIndex = -1)
    {
        // Forbidden seats are released only when empty seats (of the door, when one is given) fall
        // short and the two lists together hold at least as many as needed.
        if (getOnFlag && emptySeatPositions.FindAll(s => doorIndex == -1 || s.getOnDoorIndex == doorIndex).Count < count && emptySeatPositions.Count + forbiddenSeatPositions.Count >= count )
        {
            emptySeatPositions.AddRange(forbiddenSeatPositions);
            forbiddenSeatPositions.Clear();
        }

        // Boarding draws from empty seats and leaving from used ones. The copy is filtered and
        // drawn down, while the source list loses only the seats actually picked.
        List<BusSeatPosition> sourcePositionList = getOnFlag ? emptySeatPositions : usedSeatPositions;
        List<BusSeatPosition> targetPositionList = new List<BusSeatPosition>();
        targetPositionList.AddRange(sourcePositionList);

        // The count is clamped to the whole source before the door filter, so with a door given it
        // can still exceed that door's seats; the recursion below covers the shortfall.
        if (count <0 || count > targetPositionList.Count){count = targetPositionList.Count;}

        if (doorIndex != -1)
        {
            for (int i = 0; i < targetPositionList.Count; i++)
            {
                if (doorIndex != (getOnFlag ? targetPositionList[i].getOnDoorIndex : targetPositionList[i].getOffDoorIndex))
                {
                    targetPositionList.RemoveAt(i);
                    i--;
                }
            }
        }

        // Picked seats move to the opposite list: from empty to used on boarding, and from used to
        // empty on leaving.
        List<BusSeatPosition> buddyPostionList = getOnFlag ? usedSeatPositions : emptySeatPositions;

        List<BusSeatPosition> resultList = new List<BusSeatPosition>();
       
        BusSeatPosition pickedSeat = null;
        for (int i = 0; i < count; i++)
        {
            if (targetPositionList.Count > 0)
            {
                // Random.Range with int bounds excludes the maximum, so for n seats the draw is 0
                // to 100n-1, and the modulo gives an index below n.
                pickedSeat = targetPositionList[UnityEngine.Random.Range(0, targetPositionList.Count * 100) % targetPositionList.Count];
                resultList.Add(pickedSeat);
                targetPositionList.Remove(pickedSeat);
                sourcePositionList.Remove(pickedSeat);
                buddyPostionList.Add(pickedSeat);
            }
        }

        // When one door runs short, the remainder is taken from the next door index by recursion;
        // after the last door it goes on from the first.
        if (resultList.Count < count && doorIndex != -1 && sourcePositionList.Count > count)
        {
            resultList.AddRange(GetSeatPositionList(getOnFlag, count - resultList.Count, (doorIndex + 1) % (getOnFlag ? getOnDoorPath : getOffDoorPath).Count));
        }
       
        // The final sort also covers seats merged in from recursive calls.
        SortWalkOrder(ref resultList, getOnFlag);
        return resultList;
    }

    /// <summary>
    /// Row differences are multiplied by the integer value of the chosen PathSortOrder, so that
    /// value's sign sets the row direction. Within a row, boarding puts the larger absolute local x
    /// first and leaving puts the smaller first.
    /// </summary>
    public void SortWalkOrder(ref List<BusSeatPosition> seatList, bool getOnFlag)
    {
        BusRoadInfo.PathSortOrder order = getOnFlag ? getOnPathSortOrder : getOffPathSortOrder;
        int rowCompareSign = (int)order;
        int columnCompareSign = getOnFlag ? -1 : 1;
        seatList.Sort((a, b) =>
        {
            return a.rowIndex != b.rowIndex ? rowCompareSign * (a.rowIndex - b.rowIndex) :
                columnCompareSign * SeatColumnPriorityCompare(a, b);

        });
    }

    /// <summary>
    /// Compares how far each seat sits from its parent walk point along the local x axis, ignoring
    /// side, as -1, 0 or 1.
    /// </summary>
    public int SeatColumnPriorityCompare(BusSeatPosition a,BusSeatPosition b)
    {
        int result = 0;

        if (result == 0)
        {
            result = Math.Sign(Mathf.Abs(a.transform.localPosition.x) - Mathf.Abs(b.transform.localPosition.x));
        }
        return result;
    }

    /// <summary>
    /// Matches against the boarding or leaving door paths through BusRoadInfo.GetDoorIndex.
    /// </summary>
    public int GetDoorIndex(bool getInFlag, Transform targetPoint)
    {
        return BusRoadInfo.GetDoorIndex(getInFlag ? getOnDoorPath : getOffDoorPath, targetPoint);
    }
}
