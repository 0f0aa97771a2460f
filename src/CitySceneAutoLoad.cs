/*
 * On start, optionally asks CityScene to load the city scene, after delayTime seconds through a
 * DOTween delayed call, or at once when delayTime is 0 or less.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class CitySceneAutoLoad : MonoBehaviour 
{

	public bool autoLoadCity = true;
	public float delayTime = 2f;

	void Start () 
	{
		if (autoLoadCity)
			LoadCityScene ();
	}
	
	public void LoadCityScene(){
		if (delayTime > 0) {
			DOVirtual.DelayedCall (delayTime, () => {
				LoadCitySceneWithoutDelay ();
			});
		} else {
			LoadCitySceneWithoutDelay ();
		}

	}

	public void LoadCitySceneWithoutDelay(){
		CityScene.CityCheck();
	}
}
