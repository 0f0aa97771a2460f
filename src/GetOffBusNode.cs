/*
 * Runs a bus stop where the player's bus parks and passengers get off. MissionInit hides the
 * parking area and shows or hides the bus station from haveBusStation. MissionStart reveals the
 * area and adds this node to the mission's main targets. While the node is active, Update calls
 * Auto, which pulls the car onto the parking centre once it is touched. When the area reports
 * success, Update passes the parked target to ParkOK, which starts the walk through its
 * BusRoadInfo. Update then switches this component off.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class GetOffBusNode : MissionNode
{
    public ParkArea parkAre;

    public PeoplePositions peoplePositions;
    BusRoadInfo info;

    int nowindex;

    public GameObject busStation;
    public GameObject busStationPost;

    public int peopleNumber = 1; //離開巴士司機

    public List<DancePeople> getOutList = new List<DancePeople>();

    public bool haveBusStation = true;

    bool isStoping;


    public override void MissionInit()
    {
        base.MissionInit();
        // The parking area stays hidden until MissionStart turns it back on.
        parkAre.gameObject.SetActive(false);
        if (haveBusStation)
            busStation.SetActive(true);
        else
            busStation.SetActive(false);
    }
    public override void MissionStart()
    {
        base.MissionStart();       
        parkAre.gameObject.SetActive(true);
        CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
    }
    private void ParkOK(GameObject obj)
    {
        if (busStationPost != null)
        {
            busStationPost.SetActive(false);
        }
        // The object comes from parkAre.center.target. It must carry a BusRoadInfo, or info is
        // null and the StartWalk call throws.
        info = obj.GetComponent<BusRoadInfo>();
        info.StartWalk(this);
    }
    public override void GetExData()
    {
        base.GetExData();
        RegisterValue(haveBusStation, "haveBusStation");
        RegisterValue(peopleNumber, "peopleNumber");
    }
    /// <summary>
    /// Keeps the park hand-off to a single run while parkAre.succeed stays true.
    /// </summary>
    bool DoOnce = true;
    // Update is called once per frame
    void Update ()
	{
        if (isActive)
        {


            Auto();
            
            if (parkAre.succeed && DoOnce)
            {
                DoOnce = false;
                ParkOK(parkAre.center.target.gameObject);
                parkAre.gameObject.SetActive(false);
                // Turning the component off stops Update, so neither Auto nor this check runs
                // again.
                this.enabled = false;
            }
        }
    }

    public void Auto()
    {
        // isStoping is set on the first hit and never cleared here, so the car is snapped into
        // place at most once.
        if (isStoping)
            return;
        if (parkAre.center.hitCount > 0)
        {
            isStoping = true;

            bool isCancontrol = false;
            GameObject car = CarParkGameRule.single.userCar.gameObject;
            // The earlier canControl value is saved so the tween callback can restore it, not just
            // force it to true.
            isCancontrol = car.GetComponent<RCCCarControllerV2>().canControl;
            car.GetComponent<RCCCarControllerV2>().canControl = false;

            // The car keeps its own y, so only x and z move to the centre. The move and the rotate
            // tweens both last 1 second.
            car.transform.DOMove(new Vector3(parkAre.center.transform.position.x, car.transform.position.y, parkAre.center.transform.position.z), 1);
            car.transform.DORotate(parkAre.center.transform.rotation.eulerAngles, 1).OnComplete(() =>
            {
                // Velocity is cleared once the tween ends so leftover physics motion does not push
                // the bus off the spot.
                car.GetComponent<Rigidbody>().velocity = Vector3.zero;
                car.GetComponent<RCCCarControllerV2>().canControl = isCancontrol;
            });
        }
    }

    public override void MissionComplete()
    {
        // The goodbye sound and the post are triggered before base.MissionComplete runs.
        DarkTonic.MasterAudio.MasterAudio.PlaySound("BusDriverGoodBye");
        if (busStationPost != null)
            busStationPost.SetActive(true);
        base.MissionComplete();
    }
}
