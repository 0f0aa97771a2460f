/*
 * Shows one set of objects inside a daily time window and another set outside it, reading the
 * shared clock from LanvozaDayTimeSystem on enable and every frame. The window is exclusive at
 * both ends, so with the defaults 9 and 18 a time of exactly 9 or 18 counts as night. Only objects
 * whose active state differs are switched, so repeated per-frame calls leave settled objects
 * alone.
 */
using UnityEngine;
public class DayNightItem : MonoBehaviour
{
    public GameObject[] nightItem;
    public GameObject[] dayItem;
    public bool targetInDayState = false;
    public float dayTimeStart = 9f;
    public float dayTimeEnd = 18f;
    private bool nowInDayState = true;
    void Update()
    {
        Freash(false);
    }
    void OnEnable()
    {
        Freash(true);
    }
    void Freash(bool force = true)
    {
        // Without the time system nothing is switched, so the objects keep whatever state the
        // scene gave them.
        if (LanvozaDayTimeSystem.GetSington() == null)
        {
            return;
        }
        if ((LanvozaDayTimeSystem.GetSington().nowTime > dayTimeStart && LanvozaDayTimeSystem.GetSington().nowTime < dayTimeEnd))
        {
            targetInDayState = true;
        }
        else
        {
            targetInDayState = false;
        }
        if (targetInDayState)
        {
            ChangeToDay();
        }
        else
        {
            ChangeToNight();
        }
    }
    /// <summary>
    /// Also reachable from the context menu; while the time system exists, the next Update puts
    /// back the state the clock dictates.
    /// </summary>
    [ContextMenu("ChangeToDay")]
    void ChangeToDay()
    {
        nowInDayState = true;
        for (int i = 0; i < nightItem.Length;i++ )
        {
            if (nightItem[i].activeSelf)
            {
                nightItem[i].SetActive(false);
            }
        }
        for (int i = 0; i < dayItem.Length; i++)
        {
            if (!dayItem[i].activeSelf)
            {
                dayItem[i].SetActive(true);
            }
        }
    }
    [ContextMenu("ChangeToNight")]
    void ChangeToNight()
    {
        nowInDayState = false;
        for (int i = 0; i < nightItem.Length; i++)
        {
            if (!nightItem[i].activeSelf)
            {
                nightItem[i].SetActive(true);
            }
        }
        for (int i = 0; i < dayItem.Length; i++)
        {
            if (dayItem[i].activeSelf)
            {
                dayItem[i].SetActive(false);
            }
        }
    }
}
