using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A custom-menu tab button; the tab of the open custom page is shown as chosen.
/// </summary>
public class ThreeStateButton : MonoBehaviour
{
    public Button _button;
    public GameObject choosedFlag;
    public bool isChoosed;

    public static void SetChoosed(List<ThreeStateButton> list, bool choosed)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetChoosed(choosed);
        }
    }

    public void SetChoosed(bool choosed)
    {
        isChoosed = choosed;
        choosedFlag.SetActive(choosed);
    }
}
