/*
 * Runs a bus stop where passengers board the player's bus. MissionInit hides the parking area and
 * the teachers, and sets the bus station to match haveBusStation. MissionStart adds this node as a
 * main target and fetches the prefab loader. It then spawns waitPeopleCount random people at
 * get-in points, shows the area and shows or hides the parents. While the node is active, Update
 * calls Auto, which snaps the car onto the parking centre on first contact. When parking succeeds,
 * Update stores ParentAction on the game rule and passes the parked target to ParkOK, which starts
 * BusRoadInfo's walk. It then disables this component.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DarkTonic;
using UnityEngine.Events;

public class GetOnBusNode : MissionNode
{
    public ParkArea parkAre;

    PeoplePrefabLoader peoplePrefabLoader;
    public PeoplePositions peoplePositions;
    BusRoadInfo info;

    int nowindex;

    public bool haveParents;
    public GameObject parents;//要上車的家長
    public NpcParent[] parentsAnimator;
    public DancePeople[] teachers; //人海戰術算了,要加人再放進去這個裡面

    public bool haveTeacher;

    public GameObject busStation;
    public GameObject busStationPost;

    public int waitPeopleCount = 1; //上車人數家長

    public List<DancePeople> getInList = new List<DancePeople>();

    public bool haveBusStation = true;

    bool isStoping;


    public override void MissionInit()
    {
        base.MissionInit();
        parkAre.gameObject.SetActive(false);

        // Every teacher starts hidden. No code in this class shows them again. teachers must be a
        // non-null array.
        for(int i = 0; i < teachers.Length; i++)
        {
            teachers[i].gameObject.SetActive(false);
        }

        if (haveBusStation)
        {
            if(busStation != null)
            busStation.SetActive(true);
        }
        else
        {
            if (busStation != null)
                busStation.SetActive(false);
        }
    }
    public override void MissionStart()
    {
        // peoplePrefabLoader has to be set before CreatePeople runs, because the spawn loop reads
        // it.
        CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
        peoplePrefabLoader = BusContainer.GetSington().peoplePrefabLoader;
        base.MissionStart();
        CreatePeople();
        parkAre.gameObject.SetActive(true);
        
        // parents is used in both branches with no null check, so it must be assigned even when
        // haveParents is false.
        if (haveParents)
            parents.SetActive(true);
        else
            parents.SetActive(false);
        
        
    }
    public void CreatePeople()
    {
        // The list starts empty on each call. With waitPeopleCount 3 the loop makes three
        // instances, and 0 or less makes none.
        getInList.Clear();
        for (int i=0;i<waitPeopleCount;i++)
        {
            DancePeople person = Instantiate(peoplePrefabLoader.RandomDancePeoplePrefab());
            Transform standPoint = peoplePositions.RandomGetInPosition();
            // The spawn point's position is passed through GetGroundPosition, while its rotation
            // is copied as-is.
            person.transform.position = person.GetGroundPosition(standPoint.position);
            person.transform.rotation = standPoint.rotation;
            getInList.Add(person);
        }
    }
    public void ParkOK(GameObject obj)
    {
        if(busStationPost != null)
        {
            busStationPost.SetActive(false);
        }
        info = obj.GetComponent<BusRoadInfo>();
        // The node hands itself to StartWalk, so the walk can refer back to this mission.
        info.StartWalk(this);
        
    }
    public override void GetExData()
    {
        base.GetExData();
        RegisterValue(waitPeopleCount, "waitPeopleCount");
        RegisterValue(haveParents, "haveParents");
        RegisterValue(haveBusStation, "haveBusStation");
        RegisterValue(haveTeacher, "haveTeacher");
    }
    bool DoOnce = true;
    // Update is called once per frame
    void Update ()
	{
        if (isActive)
        {


            Auto();
            if (parkAre.succeed && DoOnce)
            {
                // ParentAction is registered as the game rule's parentAction callback only once
                // parking succeeds. This happens before ParkOK starts the walk.
                CarParkGameRule.single.parentAction = ParentAction;
                DoOnce = false;
                ParkOK(parkAre.center.target.gameObject);
                parkAre.gameObject.SetActive(false);
                this.enabled = false;
            }
        }

    }
    public void ParentAction()
    {
        for(int i = 0; i < parentsAnimator.Length; i++)
        {
            // Calls ToggleGeusture on each entry of parentsAnimator. An empty array does nothing.
            parentsAnimator[i].ToggleGeusture();
        }
    }
    public void Auto()
    {
        if (isStoping)
            return;
        if (parkAre.center.hitCount > 0)
        {
            // Set on the first hit and never reset here, so the snap runs only once.
            isStoping = true;

            bool isCancontrol = false;
            GameObject car = CarParkGameRule.single.userCar.gameObject;
            // The earlier canControl value is kept and restored when the rotate tween finishes.
            isCancontrol = car.GetComponent<RCCCarControllerV2>().canControl;
            car.GetComponent<RCCCarControllerV2>().canControl = false;

            // Only x and z follow the parking centre, and the car keeps its height. Both tweens
            // last 1 second.
            car.transform.DOMove(new Vector3 (parkAre.center.transform.position.x,car.transform.position.y, parkAre.center.transform.position.z), 1);
            car.transform.DORotate(parkAre.center.transform.rotation.eulerAngles, 1).OnComplete(()=>
            {
                // Velocity is zeroed after the tween so the bus stays where it was placed.
                car.GetComponent<Rigidbody>().velocity = Vector3.zero;
                car.GetComponent<RCCCarControllerV2>().canControl = isCancontrol;
            });
        }
    }

    public override void MissionComplete()
    {
        // The post is shown again before the base completion logic runs.
        if (busStationPost != null)
            busStationPost.SetActive(true);
        base.MissionComplete();
    }
}
