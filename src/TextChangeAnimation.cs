using UnityEngine;
using System;
using System.Text.RegularExpressions;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

/// <summary>
/// Counts the displayed number from its current value to a target, either over a fixed time or at
/// an accumulating speed, then fires EndEvent and resets.
/// </summary>
[RequireComponent(typeof(Text))]
public class TextChangeAnimation : MonoBehaviour
{
    Text text;
    /// <summary>
    /// 从当前数值走向目标数值的时间
    /// </summary>
    public float changeTime = 1f;
    /// <summary>
    /// 按速度变化提升数值速度，一般较快
    /// </summary>
    public bool isSpeedIncrease=false;
    /// <summary>
    /// 速度
    /// </summary>
    public float speed=1f;
    /// <summary>
    /// 转换结束后的事件
    /// </summary>
    public Action EndEvent;
    /// <summary>
    /// 是否开始转换。
    /// </summary>
    public bool isStartChange = false;
    /// <summary>
    /// 目标数值
    /// </summary>
    private int targetNum = 0;
    /// <summary>
    /// 当前数值
    /// </summary>
    private int currentNum = 0;
    /// <summary>
    /// 是否为忽视时间因子
    /// </summary>
    public bool ignoreTimeScale = true;
    /// <summary>
    /// 起始数值
    /// </summary>
    private int startNum = 0;
    /// <summary>
    /// 是否往上增加
    /// </summary>
    private bool upChange = false;
    /// <summary>
    /// 是否往下减少
    /// </summary>
    private bool downChange = false;
    /// <summary>
    /// In speed mode this accumulates speed times delta time each frame, so the per-frame step
    /// keeps growing until the target is reached.
    /// </summary>
    private float addNum = 0;
    /// <summary>
    /// 前缀
    /// </summary>
    string prefix;
    /// <summary>
    /// 声音名称
    /// </summary>
    public string soundName = string.Empty;
    bool isEnd = false;
    private float startTime = 0;
    /// <summary>
    /// 获取目标数
    /// </summary>
    /// <returns></returns>
    private float GetTargetNum()
    {
        // Span of the timed change; TimerChange scales it by the elapsed fraction, e.g. start 200,
        // target 1000, halfway gives 200 + 800 * 0.5 = 600.
        return targetNum - startNum;
    }
    /// <summary>
    /// 设置前缀，一起修改数值
    /// </summary>
    /// <param name="prefix"></param>
    /// <param name="num"></param>
    public void ChangeNum(string prefix, int num,Action eve=null,bool isspeed=false,float time=-1)
    {
        this.prefix = prefix;
        ChangeNum(num,eve,isspeed,time);
    }
    /// <summary>
    /// 直接修改数值
    /// </summary>
    /// <param name="num"></param>
    public void ChangeNum(int num, Action eve = null, bool isspeed = false,float time=-1)
    {
        // Zero means no change is running (ResetData clears it), so the start value is read back
        // from the label, which must then end in an integer.
        if (currentNum == 0)
        {
            currentNum = GetNume();
        }
        // Asking for the value already shown does nothing: no sound, no event, and eve is not
        // registered.
        if (currentNum == num)
        {
            return;
        }
        if (eve != null)
        {
            // Only skips adding when the same single delegate is already the whole list; a
            // different handler is appended and all run once at the end.
            if (EndEvent != eve)
            {
                EndEvent += eve;
            }
        }
        if (currentNum < num)
        {
            upChange = true;
        }
        else
        {
            downChange = true;
        }
        if (ignoreTimeScale)
        {
            startTime = Time.unscaledTime;
        }
        else
        {
            startTime = Time.time;
        }
        // While a change is running the count goes on from the number shown to the new target; the
        // sound and duration are left as they are, and the direction flag just set is added
        // without the old one being cleared.
        if (isStartChange)
        {
            startNum = currentNum;
            targetNum = num;
            return;
        }
        // A positive time replaces changeTime for this and every later change, since it is never
        // restored.
        if (time > 0)
        {
            changeTime = time;
        }
        //播放声音
        if(soundName!=string.Empty)
        {
            MasterAudio.PlaySound(soundName);
        }
        startNum = currentNum;
        targetNum = num;
        isStartChange = true;
    }
    /// <summary>
    /// 更新数据
    /// </summary>
    void ResetData()
    {
        // EndEvent is invoked after the state is cleared, so a handler may start a new change.
        Action endEvent = EndEvent;
        EndEvent = null;
        addNum = 0;
        currentNum = 0;
        prefix = string.Empty;
        isEnd = false;
        upChange = false;
        downChange = false;
        isStartChange = false;
        if(soundName!=string.Empty)
        {
            MasterAudio.StopAllOfSound(soundName);
        }
        if (endEvent != null)
        {
            endEvent();
        }
    }
    public int GetNume()
    {
        if(text==null)
        {
            text = GetComponent<Text>();
        }
        // The number is read after any prefix; int.Parse throws if the label does not end in one.
        return int.Parse(Regex.Match(text.text, @"-?\d+\s*$").Value);
    }
    void Start()
    {
        text = GetComponent<Text>();
    }
    [ContextMenu("测试转换")]
    void TestChange()
    {
        ChangeNum(1000);
    }
    // Update is called once per frame
    void Update()
    {
        if (!isStartChange) return;
        if (!isSpeedIncrease)
        {
            TimerChange();
        }
        else
        {
            SpeedChange();
        }
    }
    void SpeedChange()
    {
        if(upChange)
        {
            // The step is truncated to int, so while addNum is below 1 the number does not move.
            currentNum += (int)GetAddNum(); 
            text.text = prefix + currentNum;
            // Overshoot is expected at large steps; the final text is always snapped to the exact
            // target.
            if (currentNum >= targetNum)
            {
                text.text = (prefix + targetNum);
                ResetData();
            }
        }else if(downChange)
        {
            currentNum -= (int)GetAddNum(); 
            text.text = prefix + currentNum;
            if (currentNum <= targetNum)
            {
                text.text = (prefix + targetNum);
                ResetData();
            }
        }
      
    }
    /// <summary>
    /// 根据定时器变化
    /// </summary>
    void TimerChange()
    {
        float rate= GetAddNum();
        currentNum =startNum+(int)(GetTargetNum() * rate);
        // Once the elapsed fraction reaches 1 the target is written exactly, so truncation never
        // leaves the last value short.
        if (rate >=1)
        {
            currentNum = targetNum;
            isEnd = true;
        }
        text.text = prefix + currentNum;
        if (isEnd)
        {
            ResetData();
        }
    }
    float GetAddNum()
    {
        if(!isSpeedIncrease)
        {
            if(ignoreTimeScale)
            {
                // Fraction of changeTime elapsed since the change started; a changeTime of zero or
                // less makes this infinite or negative.
                return (Time.unscaledTime - startTime) / changeTime;
            }
            return (Time.time - startTime) / changeTime;
        }
        if (ignoreTimeScale)
        {
            addNum += speed * Time.unscaledDeltaTime;
        }else
        {
            addNum += speed * Time.deltaTime;
        }
        return addNum;
    }
}
