using System;
using System.Collections.Generic;
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;

/// <summary>
/// The special offer page of the shop, timed by the first SpecialOffer record.
/// </summary>
public class SpecialOfferScroll : WidgetPanel
{
    /// <summary>
    /// Set when WidgetManager first takes the page in, so it exists while the page is hidden.
    /// </summary>
    public static SpecialOfferScroll Instance;

    public override void Init()
    {
        base.Init();
        Instance = this;
    }

    /// <summary>
    /// True while the offer's show window is open: it opens normalWaitTime seconds after the
    /// offer was first asked about and stays open showDuration seconds.
    /// </summary>
    public bool inShowingTimer
    {
        get
        {
            List<GDESpecialOfferData> offers = GDEDataExtensions.GetDataList<GDESpecialOfferData>();
            if (offers.Count == 0 || !offers[0].available)
            {
                return false;
            }
            if (!PlayerPrefs.HasKey("SpecialOfferStart"))
            {
                PlayerPrefs.SetString("SpecialOfferStart", DateTime.Now.Ticks.ToString());
            }
            double seconds = (DateTime.Now - new DateTime(long.Parse(PlayerPrefs.GetString("SpecialOfferStart")))).TotalSeconds - offers[0].normalWaitTime;
            return seconds >= 0 && seconds < offers[0].showDuration;
        }
    }
}
