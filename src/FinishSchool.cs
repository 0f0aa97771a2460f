/*
 * Runs the graduation cutscene. PlayAnimation stops the game timer and music, hides the UI,
 * enables the chosen point's camera, spawns students from the prefab loader onto random stand
 * positions there, and starts their staggered walk-offs. PlayEvent, which needs the nowPlayIndex
 * set by PlayAnimation, then starts the camera tween whose completion calls AnimationEnd.
 * AnimationEnd destroys the students, restores the UI and music, and invokes the stored callback.
 * isPlay keeps a second playback from starting until AnimationEnd has run.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using System;
using ExtensityMethodLibrary;
using LPHintInfo;

public class FinishSchool : MonoBehaviour
{
    /// <summary>
    /// 完成教育的人物数量
    /// </summary>
    public int animationStudentCount=15;
    public float randomRotationValue = 10;
    /// <summary>
    /// Assigned in Awake, so other scripts reach the most recently awakened instance through it.
    /// </summary>
    public static FinishSchool single;
    public PeoplePrefabLoader peopleload;
    public List<DancePeople> nowStudents = new List<DancePeople>();
    public List<FinishSchoolAnimationPoint> schoolPoints = new List<FinishSchoolAnimationPoint>();
    public bool isPlay;
    private bool isInit;
    
    public Action AnimationNode;
    void Awake()
    {
        single = this;
    }
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Students are spawned once per playback; AnimationEnd destroys them and clears isInit.
    /// </summary>
    public void InitLoadStudent()
    {
        // Later calls during the same playback add no extra students.
        if(isInit)
        {
            return;
        }
        isInit = true;
        for (int i = 0; i < animationStudentCount; i++)
        {
           nowStudents.Add(Instantiate<DancePeople>(peopleload.RandomDancePeoplePrefab()));
        }
    }
   /// <summary>
   /// Keeps x and z and picks y uniformly within plus or minus randomRotationValue; for y = 90 and
   /// the default 10 the result lies between 80 and 100.
   /// </summary>
   public Vector3 RandomRotationAngle(Vector3 rota)
    {
        return new Vector3(rota.x, UnityEngine.Random.Range(rota.y-randomRotationValue, rota.y+randomRotationValue), rota.z);
    }
   
   public int nowPlayIndex = 0;

   /// <summary>
   /// 动画时长
   /// </summary>
   public float durationTime=5f;

   /// <summary>
   /// 走路动画时长
   /// </summary>
   public float GetOndurationTime = 5f;
   /// <summary>
   /// 通过节点进行动画播放
   /// </summary>
   /// <param name="data"></param>
   /// <param name="onEnd"></param>
   public void PlayAnimation(InitLevelDataNode data,Action onEnd = null)
   {
       // Picks the point nearest on the horizontal plane, since y is zeroed. A node at (0,5,0)
       // with points at (3,0,4) and (1,20,1) chooses the second, at about 1.41 against 5. Ties
       // keep the earlier index because the comparison is strict; a null node or an empty list
       // plays nothing.
       if (data != null && schoolPoints.Count > 0)
       {
          int nowIndex=-1;
          float minDistance = float.MaxValue;
          Vector3 dis = Vector3.zero;
           //判断距离最近的点
          for (int i = 0; i < schoolPoints.Count;i++ )
          {
              dis=schoolPoints[i].transform.position - data.transform.position;
              dis.y = 0;
              if(dis.magnitude<minDistance)
              {
                  nowIndex = i;
                  minDistance = dis.magnitude;
              }
          }
          PlayAnimation(nowIndex,onEnd);
       }
   }
   /// <summary>
   /// 播放动画
   /// </summary>
   /// <param name="playindex"></param>
   public void PlayAnimation(int playindex,Action onEnd=null)
   {
       // A call made while playing is ignored, and its onEnd is never stored or run.
       if(isPlay)
       {
           return;
       }
       isPlay = true;
       nowPlayIndex = playindex;
       CarParkGameRule.single.StopTime();
       MasterAudio.StopPlaylist("PlaylistController");
       // Kept until AnimationEnd, which invokes it as its last step.
       AnimationNode = onEnd;
       InitLoadStudent();
       //将学生转移至当前动画位置
      CarParkGameRule.single.uiCtrl.HideGameUI();
      schoolPoints[nowPlayIndex].targetCamera.enabled = true;
      CarParkGameRule.single.ToggleFinishSchoolAnimation(schoolPoints[nowPlayIndex].transform);
      schoolPoints[nowPlayIndex].ToggleLodSouceObject(true);
      List<Transform> freeStandPoints = new List<Transform>();
      freeStandPoints.AddRange(schoolPoints[nowPlayIndex].studentPosition);
       for(int i=0;i<nowStudents.Count;i++)
       {
           Transform standPoint = null;
           if (freeStandPoints.Count > 0)
           {
               // Draws a random free stand position and removes it, so no two students share a
               // spot; standPoint is dereferenced below, so there must be at least as many positions
               // as students.
               standPoint = freeStandPoints[UnityEngine.Random.Range(0, freeStandPoints.Count * 100) % freeStandPoints.Count];
               freeStandPoints.Remove(standPoint);
           }
           nowStudents[i].transform.position = nowStudents[i].GetGroundPosition(standPoint.position) ;
           nowStudents[i].transform.rotation = standPoint.rotation;
           nowStudents[i].transform.Rotate(0, UnityEngine.Random.Range(-randomRotationValue, randomRotationValue), 0);
       }

       //播放动画
       MasterAudio.PlaySound("FinishSound");

       for (int i = 0; i < nowStudents.Count;i++)
       {
           // The integer overload of Random.Range gives 0 to i-1 (0 when i is 0), and the delay is
           // a float from that up to i+1.5. For i = 3 the inner value is 0, 1 or 2, so the delay
           // falls between that and 4.5, and later students tend to start later.
           float delayTime = UnityEngine.Random.Range(UnityEngine.Random.Range(0,i), i+1.5f);
           // Tagging the calls with this lets DOTween.Kill(this) in AnimationEnd cancel them.
           DOVirtual.DelayedCall(delayTime, nowStudents[i].WalkToForward).SetId(this);
       }
       Debug.Log("播放走路动画  ==");
   }
   /// <summary>
   /// Passes AnimationEnd to the camera tween as its completion callback and shows the skip button
   /// for the rest of the sequence.
   /// </summary>
   public void PlayEvent()
   {
       MasterAudio.PlaySound("FinishSound2");
       schoolPoints[nowPlayIndex].cameraTween.Play(AnimationEnd);
       CarParkGameRule.single.ToggleSkipButton(true);
   }
   void AnimationEnd()
   {
       // Clearing both flags lets the next playback run again and spawn a fresh set of students.
       isPlay = false;
       isInit = false;
       schoolPoints[nowPlayIndex].targetCamera.enabled = false;
       schoolPoints[nowPlayIndex].cameraTween.enabled = false;
       schoolPoints[nowPlayIndex].ToggleLodSouceObject(false);
       CarParkGameRule.single.ToggleSkipButton(false);
       // Every spawned student is destroyed here, emptying the list the cutscene filled; walk-offs
       // still due (after a skip) are dropped with them.
       DOTween.Kill(this);
       while (nowStudents.Count > 0)
       {
           Destroy(nowStudents[0].gameObject);
           nowStudents.Remove(nowStudents[0]);
       }
      
       CarParkGameRule.single.ToggleFinishSchoolAnimation(null);
       CarParkGameRule.single.uiCtrl.ShowGameUI();
       MasterAudio.StartPlaylist("PlaylistController", "mission");
       if (AnimationNode != null)
       {
           AnimationNode();
       }
   }

   /// <summary>
   /// Does nothing unless a cutscene is playing and its camera tween reports an active state; End
   /// is then called once for each animation entry still marked as playing.
   /// </summary>
   public void SkipAnimation()
   {
       if(!isPlay)
       {
           return;
       }
       if(schoolPoints[nowPlayIndex].cameraTween.GetAnimationState())
       {
           LPCameraTween lpCameraTween = schoolPoints[nowPlayIndex].cameraTween;
           for (int i = 0; i < lpCameraTween.animList.Count;i++)
           {
               if(lpCameraTween.animList[i].nowPlaying)
               {
                   lpCameraTween.End();
               }
           }
       }
   }
   void CheckAnimationEnd()
   {
   }

}
