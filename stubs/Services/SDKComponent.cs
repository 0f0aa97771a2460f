// Stand-in for the ads/billing SDK's callback component: SDKManager calls these when a purchase or a rewarded ad succeeds.
using UnityEngine;

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }

    public virtual void OnRewardAdCompleted()
    {
    }
}
