using UnityEngine;

/// <summary>
/// The garage's preview of one car: its body shows the car's previewed paint, redrawn on
/// "FreashPartyBusSurface".
/// </summary>
public class PartyBusSurface : MonoBehaviour
{
    public Renderer body;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
        FreashPartyBusSurface();
    }

    void FreashPartyBusSurface()
    {
        Garage garage = Garage._instance;
        body.material.color = garage.cars[garage.carShows.IndexOf(gameObject)].temppaint.paintcolor;
    }
}
