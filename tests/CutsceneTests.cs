/*
 * Plays level 4's graduation cutscene in the real scene and checks each phase by its time: the
 * blackout, the placing of the students, the camera tween, the walk-off and the return of control.
 * StartSchoolLevel stores the level before loading "ingame" and keeps the rule, the school, its
 * first point and the level node for the tests to read. StandPointsTaken counts how the students
 * spread over a point's stand positions on the ground plane.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using Xunit;

/// <summary>
/// The graduation cutscene: level 4 opens with its school node, which blacks out,
/// places the students at the school point, plays the camera tween and completes when it ends;
/// then the rules it rests on.
/// </summary>
public class CutsceneTests : GameTest
{
    CarParkGameRule rule;
    FinishSchool school;
    FinishSchoolAnimationPoint point;
    InitLevelDataNode node;

    /// <summary>Loads level 4; its school node starts the cutscene in the first frames.</summary>
    void StartSchoolLevel()
    {
        // The level is stored before Load, so the scene builds level 4 with its school node.
        Main.Sington().GetUserData().nowlevel = 4;
        Load("ingame", 0.1f);
        rule = CarParkGameRule.single;
        school = FinishSchool.single;
        point = school.schoolPoints[0];
        // The node's name shows its running and done states.
        node = UnityEngine.Object.FindObjectOfType<InitLevelDataNode>();
    }

    /// <summary>How many different stand points of p the students stand nearest to.</summary>
    int StandPointsTaken(FinishSchoolAnimationPoint p)
    {
        // Each student maps to the first stand point within 0.5 of it on x and z, with height
        // ignored; a student near no point adds null, which counts once, so 15 means 15 different
        // points are in use.
        return new HashSet<Transform>(school.nowStudents.ConvertAll(s => p.studentPosition.Find(t =>
            Vector2.Distance(new Vector2(t.position.x, t.position.z), new Vector2(s.transform.position.x, s.transform.position.z)) < 0.5f))).Count;
    }

    [Fact]
    public void SchoolNodePlaysTheGraduationAndCompletesTheNode()
    {
        StartSchoolLevel();
        Assert.Equal("School--Running...", node.name);
        // Before the blackout, the car cannot be driven and the engine button is hidden.
        Assert.False(rule.CarControl || rule.enginButton.gameObject.activeSelf);
        Run(1.1f);
        // By 1.1 s the screen is black, the point's camera is on and the game is paused.
        Assert.True(school.isPlay && point.targetCamera.enabled && rule.isPasue);
        Assert.Equal(1, Find<LPHintInfo.HintInfoManage>().blackImage.color.a);
        Assert.False(rule.uiCtrl.peopleCountText.gameObject.activeSelf);
        Assert.True(string.IsNullOrEmpty(MasterAudio.CurrentPlaylist));
        Assert.Equal(15, StandPointsTaken(point));
        // By 2.6 s the blackout has faded and the camera tween and the skip button are up.
        Run(1.5f);
        Assert.Equal(0, Find<LPHintInfo.HintInfoManage>().blackImage.color.a);
        Assert.True(point.cameraTween.GetAnimationState() && rule.uiCtrl.skipWalkingAnimationButton.gameObject.activeSelf);
        // At 16.6 s the students walk off forward, and 2.5 s later they are destroyed, which
        // Unity's == null reports.
        Run(14);
        Assert.All(school.nowStudents, s => Assert.Equal(DancePeople.WalkingState.WalkForward, s.walkingState));
        List<DancePeople> students = new List<DancePeople>(school.nowStudents);
        Run(2.5f);
        Assert.All(students, s => Assert.True(s == null));
        // The end undoes each change made at the start and starts the "mission" playlist.
        Assert.False(school.isPlay || point.targetCamera.enabled || rule.isPasue);
        Assert.True(rule.CarControl && rule.enginButton.gameObject.activeSelf && rule.uiCtrl.peopleCountText.gameObject.activeSelf);
        Assert.Equal("mission", MasterAudio.CurrentPlaylist);
        Assert.Equal("School--Done", node.name);
        // Completing the node activates the first get-on mission.
        Assert.True(rule.getOnMissionList[0].isActive);
    }

    [Fact]
    public void NearestPointOnTheGroundPlaysOnceAtATimeAndAgainWithNewStudents()
    {
        StartSchoolLevel();
        // Nearer on the ground (8 against 10) but 30 above the node.
        FinishSchoolAnimationPoint high = UnityEngine.Object.Instantiate(point.gameObject).GetComponent<FinishSchoolAnimationPoint>();
        high.transform.position = new Vector3(0, 30, 18);
        // The new point is added as index 1, and choosing by ground distance picks it even though
        // it stands 30 higher.
        school.schoolPoints.Add(high);
        // A rotation range of 0 leaves each student's yaw at 0, and RandomRotationAngle returns
        // its input unchanged.
        school.randomRotationValue = 0;
        Run(1.1f);
        Assert.Equal(1, school.nowPlayIndex);
        Assert.True(high.targetCamera.enabled && !point.targetCamera.enabled);
        Assert.Equal(15, StandPointsTaken(high));
        Assert.All(school.nowStudents, s => Assert.Equal(0, s.transform.eulerAngles.y, 3));
        Assert.Equal(90, school.RandomRotationAngle(new Vector3(0, 90, 0)).y);

        // A request made while a point is playing is ignored: the index stays 1 and point 0's
        // camera stays off.
        school.PlayAnimation(0);
        Run(0.1f);
        Assert.Equal(1, school.nowPlayIndex);
        Assert.False(point.targetCamera.enabled);
        // After 18 s the first play has finished.
        Run(18);
        Assert.Equal("School--Done", node.name);

        // Once that is done, a new request plays point 0 with a new set of students on its 15
        // stand points.
        school.PlayAnimation(0);
        Run(0.1f);
        Assert.Equal(15, StandPointsTaken(point));
    }

    [Fact]
    public void SkipEndsTheCameraTweenAndTheCutscene()
    {
        StartSchoolLevel();
        Run(3);
        // Skipping at 3 s, during the camera tween, hides the skip button at once.
        rule.SkipWalk();
        Assert.False(rule.uiCtrl.skipWalkingAnimationButton.gameObject.activeSelf);
        Run(1.1f);
        Assert.False(point.cameraTween.GetAnimationState() || school.isPlay || point.targetCamera.enabled);
        // The camera is left at the tween's second key point.
        Assert.Equal(point.cameraTween.animList[1].point.position, point.targetCamera.transform.position);
        Assert.Empty(school.nowStudents);
        Assert.Equal("School--Done", node.name);
        // The walk-offs still due at the skip find no destroyed student.
        Run(15);
    }

    [Fact]
    public void EndRunsTheNodesCallbackAfterUIAndMusicAreBack()
    {
        StartSchoolLevel();
        Run(1.1f);
        // The node's own callback is kept and wrapped, so the state can be read at the moment the
        // school calls it.
        Action nodeEnd = school.AnimationNode;
        bool uiShown = false;
        string music = null;
        school.AnimationNode = () => { uiShown = rule.uiCtrl.peopleCountText.gameObject.activeSelf; music = MasterAudio.CurrentPlaylist; nodeEnd(); };
        Run(18);
        // Both checks show that the UI and the playlist are restored before the node's callback
        // runs.
        Assert.True(uiShown);
        Assert.Equal("mission", music);
        Assert.Equal("School--Done", node.name);
    }
}
