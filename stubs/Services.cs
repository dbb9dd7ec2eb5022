// Stand-ins for the effect and the services that this machine doesn't have: the warp particle
// effect (no renderer), analytics, the ad network and the app store. The services sit in the scene.
using UnityEngine;

#region WarpSpeed

public class WarpSpeed : MonoBehaviour
{
	public bool Engaged = true;

	// Stops the effect
	public void Disengage()
	{
		Engaged = false;
	}
}

#endregion


#region Analytics

public class AnalyticsManager : MonoBehaviorHelper<AnalyticsManager>
{
	public void BtnClickEvent(string eventName)
	{
		Debug.Log("[Analytics] BtnClick: " + eventName);
	}
}

#endregion


#region Ads

public class AdsManager : MonoBehaviorHelper<AdsManager>
{
	// No ad network here: the rewarded video counts as watched and the game continues
	public void ShowRewardBasedVideo()
	{
		Debug.Log("[Ads] No ad network: the rewarded video counts as watched");
		UiManager.Instance.ContinueTheGame(() => Debug.Log("[Ads] Reward given"));
	}
}

#endregion


#region Purchase

public class PurchaseManager : MonoBehaviorHelper<PurchaseManager>
{
	// The store answers unpaid
	public void BuyNonConsumable()
	{
		Debug.Log("[Purchase] The store answered unpaid: nothing bought");
	}

	public void RestorePurchases()
	{
		Debug.Log("[Purchase] The store answered unpaid: nothing restored");
	}
}

#endregion
