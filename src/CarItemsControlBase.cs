using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;

/// <summary>
/// A looping list of the selected car's custom items (paints or wheels), one CarItemsView each.
/// </summary>
public abstract class CarItemsControlBase : ScrollerControlBaseDelegate
{
    public CarItemsView.ItemType type;

    /// <summary>
    /// The paints or wheels of Garage._instance's selected car, as type says.
    /// </summary>
    List<GDEItemData> GetItems()
    {
        GDECarData car = Garage._instance.GetNowCar();
        return type == CarItemsView.ItemType.paint ? car.paint_list : car.wheel_list;
    }

    /// <summary>
    /// Index of the equipped item, where the list opens.
    /// </summary>
    int GetNowItemIndex()
    {
        return type == CarItemsView.ItemType.paint ? Garage._instance.GetNowPaintNumber() : Garage._instance.GetNowWheelNumber();
    }

    void Start()
    {
        FreshView(true);
    }

    public override int GetNumberOfCells(EnhancedScroller scroller)
    {
        return GetItems().Count;
    }

    protected override void SetCellData(EnhancedScrollerCellView cellView, int dataIndex)
    {
        CarItemsView itemView = (CarItemsView)cellView;
        itemView.type = type;
        itemView.SetData(GetItems()[dataIndex]);
    }

    public void JumpTo(int index)
    {
        scroller.JumpToDataIndex(index);
    }

    /// <summary>
    /// reloadData rebuilds the cells from the selected car's items and opens the list on the
    /// equipped one; otherwise the shown cells are only redrawn.
    /// </summary>
    public void FreshView(bool reloadData)
    {
        if (reloadData)
        {
            JumpTo(GetNowItemIndex());
        }
        else
        {
            FreshView();
        }
    }
}
