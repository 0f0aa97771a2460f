using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message dialog, loaded from Resources "InfoWindows". Its buttons call back the target by
/// SendMessage with the method names given; empty names call nothing.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public Text infoText;
    public GameObject cancelButton;
    GameObject target;
    string okFunction;
    string cancelFunction;
    static InfoWindowsCtrl single;

    public static void AddInfo(GameObject target, string info, string okFunction)
    {
        AddInfo(target, info, okFunction, false, string.Empty);
    }

    /// <summary>
    /// noticeOnly shows the OK button alone.
    /// </summary>
    public static void AddInfo(GameObject target, string info, string okFunction, bool noticeOnly, string cancelFunction)
    {
        if (single == null)
        {
            single = ((GameObject)Instantiate(Resources.Load("InfoWindows"))).GetComponent<InfoWindowsCtrl>();
        }
        single.target = target;
        single.okFunction = okFunction;
        single.cancelFunction = cancelFunction;
        single.infoText.text = info;
        single.cancelButton.SetActive(!noticeOnly);
        single.gameObject.SetActive(true);
    }

    /// <summary>
    /// "Give up? / or unlock it": Yes and No call confirmFunction and cancelFunction, and the
    /// WatchAdToUnlockItem panel offers the item; once it is unlocked the dialog closes and
    /// unlockedFunction is called.
    /// </summary>
    public static void AddUnlockInfo(GameObject target, string info, string confirmFunction, string cancelFunction, string unlockedFunction, GameDataEditor.GDEUnLockItemData item)
    {
        AddInfo(target, info, confirmFunction, false, cancelFunction);
        WatchAdToUnlockItem.AddInfo(target, info, item, () => single.Close(unlockedFunction));
    }

    public void OnOk()
    {
        Close(okFunction);
    }

    public void OnCancel()
    {
        Close(cancelFunction);
    }

    void Close(string function)
    {
        gameObject.SetActive(false);
        if (!string.IsNullOrEmpty(function) && target != null)
        {
            target.SendMessage(function);
        }
    }
}
