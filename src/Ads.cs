using UnityEngine;

public class Ads : MonoBehaviour
{
	void Start ()//on start we open ad
	{
		// This shows an interstitial at the default location each time this object starts.
		ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
	}
	void Update () {
	
	}
}
