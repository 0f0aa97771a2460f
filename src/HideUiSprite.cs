/*
 * Adds this object to the game UI list when a CarParkGameRule exists.
 */
using UnityEngine;

public class HideUiSprite : MonoBehaviour
{
    void Start()
    {
        if (CarParkGameRule.single)
        {
            CarParkGameRule.single.uiCtrl.gameUIControl.Add(this.gameObject);
        }
    }
}
