using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

/// <summary>
/// The car list: one cell per garage car, labelled with its name; a drag that ends on a car
/// selects it in the garage.
/// </summary>
public class BuyCarControl : ScrollerControlBaseDelegate
{
    void Start()
    {
        scroller.DragEndEvent += Garage._instance.BuyCarDragEnd;
        scroller.JumpToDataIndex(Garage._instance.nowCar);
    }

    public override int GetNumberOfCells(EnhancedScroller scroller)
    {
        return Garage._instance.cars.Count;
    }

    protected override void SetCellData(EnhancedScrollerCellView cellView, int dataIndex)
    {
        cellView.GetComponentInChildren<Text>(true).text = Garage._instance.cars[dataIndex].unLockItem.info;
    }
}
