/*
 * Runs one select-or-buy button for a wheel, paint or car item. LoadData binds a GDEItemData and
 * draws the button locked or unlocked. A click first tells the owning ItemListCtrl, then selects
 * an unlocked item or, for a locked paint or wheel, offers cash and watch options on
 * buyUnlcokButton. Paying cash deducts money and then takes the same unlock path as watching.
 */
using System;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class ItemBuyButton : MonoBehaviour
{

    public enum ItemType
    {
        wheel, paint, car
    }

    public ItemListCtrl datalist;
    /// <summary>
    /// Position of this button in its list, compared against datalist.NowItemIndex.
    /// </summary>
    public int nowIndex;
    public Image SelectImage;
    public Image paintColor;
    public Image button;
    public Image carlock;
    public Text needmoney;

    public GDEItemData data;
    public ItemType type;

    public NewUnlockItem buyUnlcokButton;


    void Start()
    {
    }

    public void LoadData(GDEItemData ndata)
    {
        data = ndata;
        if (data.isunlock)
        {
            SetUnLock();
        }
        else
        {
            SetLock();
        }
    }

    /// <summary>
    /// For cars, clicking a button that is not yet selected only moves the list selection. A locked
    /// car never opens the buy option from here.
    /// </summary>
    public void OnClick(bool isSound = true)
    {
        datalist.CheckSelect(this);
        if (data.isunlock)
        {
            if (this.type == ItemType.car && datalist.NowItemIndex != this.nowIndex)
            {
                datalist.NowItemIndex = this.nowIndex;
            }
            else
            {
                ChangeData(this, isSound);
            }
            buyUnlcokButton.HideButton();
        }
        else
        {
            if (this.type == ItemType.car)
            {
                if (datalist.NowItemIndex != this.nowIndex)
                {
                    datalist.NowItemIndex = this.nowIndex;
                    return;
                }
            }
            else
            {
                // The price text and both unlock routes go to the shared button: BuyYes for cash,
                // WatchBuyOk for the watch option.
                buyUnlcokButton.SetMoneyButton(data.money.ToString(), new Action(this.BuyYes), new Action(this.WatchBuyOk));
            }
        }
    }

    /// <summary>
    /// Shared unlock path: marks the data unlocked, redraws the button, applies it, hides the buy
    /// button and plays the Buy sound.
    /// </summary>
    void WatchBuyOk()
    {
        data.isunlock = true;
        SetUnLock();
        ChangeData(this, true);
        buyUnlcokButton.HideButton();
        MasterAudio.PlaySound("Buy");
    }

    void ChangeData(ItemBuyButton item, bool isSound)
    {
        if (type == ItemType.paint)
        {
            Main.Sington().GetGameDate().TryGetCustom(data.Key, out data);
        }
    }

    /// <summary>
    /// Deducts the price only when money covers it. Otherwise it opens an info window whose
    /// callback name is GoShop.
    /// </summary>
    void BuyYes()
    {
        if (Main.Sington().GetUserData().money >= data.money)
        {
            Main.Sington().GetUserData().money -= data.money;
            WatchBuyOk();
        }
        else
        {
            InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false, string.Empty);
        }
    }

    void GoShop()
    {
        GameWindowInterface.OpenWindow(GameWindow.Shop);
    }

    /// <summary>
    /// Greys the button to half white at full alpha, then shows the lock icon and the price.
    /// </summary>
    void SetLock()
    {
        Color32 tempcolor = data.paintcolor;

        if (type == ItemType.paint)
        {
            tempcolor.a = 255;
            paintColor.color = tempcolor;
        }
        if (type == ItemType.wheel)
        {
            tempcolor = Color.white * 0.5f;
            tempcolor.a = 255;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
        }
        if (type == ItemType.car)
        {
            tempcolor = Color.white * 0.5f;
            tempcolor.a = 255;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
        }

        tempcolor = Color.white * 0.5f;
        tempcolor.a = 255;
        button.color = tempcolor;

        carlock.gameObject.SetActive(true);

        needmoney.text = string.Empty + data.money;
    }

    /// <summary>
    /// Paint items are tinted with their color; wheel and car items show their icon untinted.
    /// </summary>
    void SetUnLock()
    {
        paintColor.color = data.paintcolor;
        if (type == ItemType.wheel)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }
        if (type == ItemType.car)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }
        button.color = Color.white;
        carlock.gameObject.SetActive(false);
    }
}
