using UnityEngine;
using DG.Tweening;

public class NpcParent : MonoBehaviour
{
    public Animator parentAnimator;
    public float playTime;
    public string animatorKey;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
	public void ToggleGeusture()
	{
		parentAnimator.SetBool(animatorKey,true);

		// Clears the bool after playTime seconds. Every call schedules its own clear.
		DOVirtual.DelayedCall(playTime, () =>

		{

			parentAnimator.SetBool(animatorKey, false);

		});
	}
}
