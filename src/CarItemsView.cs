using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One paint or wheel cell of the garage lists: shows the item's colour or icon and its lock, and
/// a click asks the garage to apply it.
/// </summary>
public class CarItemsView : EnhancedScrollerCellView
{
    public enum ItemType
    {
        paint, wheel
    }

    public GDEItemData _data;
    public ItemType type;
    public Image icon;
    public GameObject lockFlag;

    public void SetData(GDEItemData data)
    {
        _data = data;
        RefreshCellView();
    }

    public override void RefreshCellView()
    {
        // A paint shows its colour, a wheel its icon.
        if (type == ItemType.paint)
        {
            icon.color = _data.paintcolor;
        }
        else
        {
            icon.sprite = Resources.Load<Sprite>(_data.icon);
            icon.color = Color.white;
        }
        lockFlag.SetActive(!_data.isunlock);
    }

    /// <summary>
    /// Garage observes "ChangeColor" and "ChangeWheel" and reads _data from this sender.
    /// </summary>
    public void OnClick()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, type == ItemType.paint ? "ChangeColor" : "ChangeWheel");
    }
}
