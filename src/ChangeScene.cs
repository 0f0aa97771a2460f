/*
 * StartChange adds this component to a new GameObject and then sets its fields. Start runs later,
 * so it sees those values, waits delay seconds, then loads targetScene.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Loads a scene after a delay.
/// </summary>
public class ChangeScene : MonoBehaviour
{
    public string targetScene;
    public float delay;

    public static void StartChange(string scene, float time)
    {
        ChangeScene change = new GameObject("ChangeScene").AddComponent<ChangeScene>();
        change.targetScene = scene;
        change.delay = time;
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);
        Application.LoadLevel(targetScene);
    }
}
