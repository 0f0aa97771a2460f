/*
 * Keeps the chosen control scheme in PlayerPrefs under "CtrlType" (default 0) and activates only
 * the matching marker in yess. Choose saves the index and casts it to CtrlType, so the order of
 * yess must follow Buttons, SteeringWheel, Tilt.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour {
    public enum CtrlType
    {
        Buttons,
        SteeringWheel,
        Tilt,
    }



    public CtrlType nowType;

    public GameObject[] yess;

    public int nowChoose;

	void Start () {
        nowChoose = PlayerPrefs.GetInt("CtrlType",0);
        Freash();
	}

    void Freash()
    {
        for(int i = 0; i < yess.Length; i++)
        {
            yess[i].SetActive(false);
        }
        yess[nowChoose].SetActive(true);
    }


    public void Choose1()
    {
        Choose(0);
    }


    public void Choose2()
    {
        Choose(1);
    }

    public void Choose3()
    {
        Choose(2);
    }

    public void ChooseNExtControl()
    {
        // Wraps around; with three markers, index 2 goes to 0. A "FreashCtrl" notification is then
        // posted.
        nowChoose = (nowChoose + 1) % yess.Length;
        Choose(nowChoose);
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashCtrl");
    }

    public void Choose(int id)
    {
        nowChoose = id;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        nowType = (CtrlType)id;
        Freash();
    }
}
