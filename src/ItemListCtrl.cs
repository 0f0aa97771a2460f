using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

/// <summary>
/// The older item list: its ItemBuyButtons show the paints (or wheels) of the garage's selected
/// car, and one of them is selected.
/// </summary>
public class ItemListCtrl : MonoBehaviour
{
    public ItemBuyButton.ItemType type;
    public List<ItemBuyButton> buttons = new List<ItemBuyButton>();
    int nowItemIndex;

    public int NowItemIndex
    {
        get { return nowItemIndex; }
        set
        {
            nowItemIndex = value;
            CheckSelect(buttons[value]);
        }
    }

    void Start()
    {
        GDECarData car = Garage._instance.GetNowCar();
        List<GDEItemData> items = type == ItemBuyButton.ItemType.wheel ? car.wheel_list : car.paint_list;
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].datalist = this;
            buttons[i].nowIndex = i;
            buttons[i].type = type;
            buttons[i].LoadData(items[i]);
        }
    }

    /// <summary>
    /// Only the given button shows its selection mark.
    /// </summary>
    public void CheckSelect(ItemBuyButton selected)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].SelectImage.gameObject.SetActive(buttons[i] == selected);
        }
    }
}
