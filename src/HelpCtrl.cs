/*
 * Help screen: plays its show tween on enable; buttons change scene to Cover or LevelSelect.
 */
using UnityEngine;
using milaTor.Widget;

public class HelpCtrl : MonoBehaviour
{

    void OnEnable()
    {
        UITween.ShowTween("Help");
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2f);
    }

    public void OnPlay()
    {
        ChangeScene.StartChange("LevelSelect", 2f);
    }


}
