/*
 * Mission node that plays the graduation cutscene when its mission starts. PlaySchoolAnim shows
 * the UIControl tween, takes car control away and hands FinishSchool's PlayAnimation and PlayEvent
 * to the black-screen effect. FinishSchool chooses the cutscene point nearest this node's position
 * and receives FinishEvent as its end callback, so control, UI, the engine button and the timer
 * are restored and the mission completes once the cutscene ends.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;
using LPHintInfo;
using milaTor.Widget;
public class InitLevelDataNode : MissionNode
{
    /// <summary>
    /// 节点索引，从0开始
    /// </summary>
    [Header("使用的摄像机序列")] public int SchoolAnimationIndex;
    bool enginButtonState;
    public List<Vector3> upPosition = new List<Vector3>();
    public override void GetExData()
    {
        base.GetExData();
        // Stored under the key SchoolAnimationIndex in the node's extra data.
        this.RegisterValue(SchoolAnimationIndex, "SchoolAnimationIndex");
    }
    [ContextMenu("获取点")]
    void GetPos()
    {
        var allPos=GetComponentsInChildren<Transform>();
        for (int i = 0; i < allPos.Length;i++ )
        {
            if(allPos[i] != transform)
            {
                upPosition.Add(allPos[i].position);
            }
        }
    }
    public List<Vector3> GetRandomVector(int num)
    {
       var positions = upPosition;
       // Pads upPosition itself, as the returned list is that same list, adding points near the
       // node until it holds num entries; a longer list is returned untrimmed.
       while (num > positions.Count)
       {
           positions.Add(new Vector3(transform.position.x + Random.Range(-1, 1), transform.position.y, transform.position.z + Random.Range(-3, 3)));
       }
       return positions;
    }
    /// <summary>
    /// 播放毕业动画
    /// </summary>
    public void PlaySchoolAnim()
    {
        UITween.ShowTween("UIControl");
        CarParkGameRule.single.CarControl = false;
        HintInfoManage.PlayBlackEffect(
            () => FinishSchool.single.PlayAnimation(this, FinishEvent)
            , FinishSchool.single.PlayEvent, 1f, 0.5f);
    }
    public override void MissionInit()
    {
        base.MissionInit();
    }
    public override void MissionStart()
    {
        base.MissionStart();
        PlaySchoolAnim();
        if(!CarParkGameRule.single.enginIsStart)
        {
            // The button's visibility is saved before hiding it so FinishEvent can put it back if
            // the engine is still off then.
            enginButtonState = CarParkGameRule.single.enginButton.gameObject.activeSelf;
            CarParkGameRule.single.enginButton.gameObject.SetActive(false);
        }
    }
    public void FinishEvent()
    { 
        CarParkGameRule.single.CarControl = true;
        UITween.HideTween("UIControl");
        if (!CarParkGameRule.single.enginIsStart)
        {
            CarParkGameRule.single.enginButton.gameObject.SetActive(enginButtonState);
        }
        CarParkGameRule.single.ResetTime();
        MissionComplete();
    }
    public override void MissionComplete()
    {
        base.MissionComplete();

    }
}
