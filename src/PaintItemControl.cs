using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The paint list of the selected car.
/// </summary>
public class PaintItemControl : CarItemsControlBase
{
    protected override List<GDEItemData> GetItems()
    {
        return Garage._instance.GetNowCar().paint_list;
    }

    protected override int GetNowItemIndex()
    {
        return Garage._instance.GetNowPaintNumber();
    }
}
