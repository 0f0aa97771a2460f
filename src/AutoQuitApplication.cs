using UnityEngine;

public class AutoQuitApplication : MonoBehaviour {
	public float delayTime = 1f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Counts down by frame time; once at or below zero, Application.Quit is called every frame
		// after that.
		if (delayTime > 0) {
			delayTime -= Time.deltaTime;
		} else if (delayTime <= 0) {
			QuitGames ();
		}
	}

	[ContextMenu("QuitGames")]
	public void QuitGames(){
		Application.Quit ();
	}
}
