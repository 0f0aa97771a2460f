using UnityEngine;
using System.Collections;

/// <summary>
/// The loading scene's script: LoadScene remembers the target and opens the loading scene, whose
/// Start then loads the target.
/// </summary>
public class Loading : MonoBehaviour
{
    static string targetScene;

    public static void LoadScene(string targetScene, string loadingScene)
    {
        Loading.targetScene = targetScene;
        Application.LoadLevel(loadingScene);
    }

    IEnumerator Start()
    {
        // One frame on the loading screen before the target replaces it.
        yield return null;
        Application.LoadLevel(targetScene);
    }
}
