using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The wheel list of the selected car.
/// </summary>
public class WheelItemControl : CarItemsControlBase
{
    protected override List<GDEItemData> GetItems()
    {
        return Garage._instance.GetNowCar().wheel_list;
    }

    protected override int GetNowItemIndex()
    {
        return Garage._instance.GetNowWheelNumber();
    }
}
