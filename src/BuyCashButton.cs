/*
 * Shows one coin pack in the shop and buys it through the SDK manager, which reports success back
 * through BuySucceeded. FillInfo must run before ClickBuy, because both read the stored shop
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCashButton : SDKComponent {

    public GameDataEditor.GDEShopData _data;
    public Image icon;
    public Text coinText;
    public Text priceText;
    public GameObject hotFlag;

    // Start is called before the first frame update
    void Start() {
    }

    public void ClickBuy() {
        // Passing this lets the SDK call back into this button.
        SDKManager.Instance().BillItem(this, _data.unLockItem.purchaseId);
    }

    public override void BuySucceeded() {
        Main.Sington().GetUserData().money += _data.unLockItem.coin;
        Main.SellUnlockItems(_data.unLockItem);
    }

    public void FillInfo(GameDataEditor.GDEShopData target) {
        _data = target;
        FillInfo();
    }

    void FillInfo() {
        //set name
        gameObject.name = _data.Key;

        //set icon
        string iconPath = _data.icon;
        // Entries without their own icon use the item's first-purchase icon.
        if (string.IsNullOrEmpty(iconPath)) {
            iconPath = _data.unLockItem.firstPurchaseIcon;
        }

        icon.sprite = Resources.Load<Sprite>(iconPath);

        //set content
        coinText.text = _data.unLockItem.coin.ToString();
        priceText.text = UnlockTypePanel.GetUsdPriceString(_data.unLockItem.usd);

        // The hot marker is optional.
        if (hotFlag != null) {
            hotFlag.SetActive(_data.hotFlag);
        }
    }
}
