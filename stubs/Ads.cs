// Stand-in of the ad service (not rebuilt): each show logs the ad that it would show and adds it
// to shown. No video is ready unless a test sets one.
using UnityEngine;

public class AdsInappManager : MonoBehaviour {

	public bool		chartboostVideoReady;
	public bool		leadboltVideoReady;
	public bool		unityAdsVideoReady;
	public string	shown	=	"";

	public void showInterstitialAd(){
		Show("interstitial");
	}

	public void showVideoAd(){
		Show("video");
	}

	void Show(string ad){
		Debug.Log("Ad stand-in: would show the " + ad + " ad");
		shown	+=	ad + " ";
	}

	public bool _isChartboostHasRewardedVideo(){
		return chartboostVideoReady;
	}

	public bool isLeadboltVideoAvailable(){
		return leadboltVideoReady;
	}

	public bool isUnityAdsVideoAvailable(){
		return unityAdsVideoReady;
	}
}

public class CrossPromotion : MonoBehaviour {

	public bool	iconShown;

	public void showCPIcon(){
		Debug.Log("Ad stand-in: would show the cross-promotion icon");
		iconShown	=	true;
	}
}
