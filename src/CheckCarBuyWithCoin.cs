/*
 * Each frame, checks whether the car at nowCarNumber in the garage is unlocked; if so, disables
 * this object's Button and hides its child "BuyButton".
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckCarBuyWithCoin : MonoBehaviour {

    public int nowCarNumber;  /// 用于指向当前车辆购入的 lock值
    public GameObject button;
    void Start () {
        button = base.gameObject;
    }
	
	void Update () {
           if (Garage._instance.cars[nowCarNumber].isunlock)
            {
                    ChangeCarButton();
            }      
	}

    void ChangeCarButton()
    {
        ((Button)button.GetComponent("Button")).enabled = false;
        button.transform.FindChild("BuyButton").gameObject.SetActive(false);
    }

}
