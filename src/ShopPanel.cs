using System.Collections.Generic;
using GameDataEditor;
using milaTor.Widget;

/// <summary>
/// The cash shop (WidgetName.ShopPanle): one BuyCashButton per Shop record.
/// </summary>
public class ShopPanel : WidgetPanel
{
    public List<BuyCashButton> packs = new List<BuyCashButton>();

    public override void UpdateWidget()
    {
        List<GDEShopData> shopDatas = GDEDataExtensions.GetDataList<GDEShopData>();
        for (int i = 0; i < packs.Count; i++)
        {
            packs[i].FillInfo(shopDatas[i]);
        }
    }
}
