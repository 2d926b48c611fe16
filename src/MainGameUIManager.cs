/*
 * Handles the in-game HUD buttons: gear toggle, pause and resume, replay, main menu, an ad button
 * and camera cycling; Escape opens the pause screen. Pause freezes the game through Time.timeScale
 * = 0. Each handler that leaves the pause screen or loads a scene first sets timeScale back to 1,
 * because the value carries across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainGameUIManager : MonoBehaviour {

	protected int	gearMode;
	public Image	gearImage;
	public Sprite[]	GearSprite;
	public GameObject	mainTruck;
	public GameObject	pauseCanvas;
	protected int		currentCamera;
	public GameObject	mainCamera;


	// Use this for initialization
	void Start () {
		gearMode	=	1;	//1 for d 2 for r;
		currentCamera	=	1;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
			pauseClicked();
		}
	}

	public void gearShiftClicked(){
		// Toggles between drive and reverse on the truck controller. GearSprite needs at least two
		// entries: index 0 shows reverse and index 1 shows drive.
		if(gearMode	==  1){
			gearMode	=	 2;
			mainTruck.GetComponent<RCCCarControllerV2>().rGear();

			gearImage.sprite = GearSprite[0];
		}else if(gearMode == 2){
			gearMode	=	 1;
			mainTruck.GetComponent<RCCCarControllerV2>().dGear();

			gearImage.sprite = GearSprite[1];
		}
	}

	public void pauseClicked(){

		pauseCanvas.gameObject.SetActive(true);
		// Stops all scaled time, which includes the countdown in MainGameScript.Update.
		Time.timeScale = 0;

		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd();
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showVideoAd();
	}

	public void resumeClicked(){
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Time.timeScale = 1;
		pauseCanvas.gameObject.SetActive(false);
	}

	public void replayClicked(){
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Time.timeScale = 1;
		Application.LoadLevel(1);
	}

	public void mainMenuClicked(){
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion> ().showCPIcon ();
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}

	public void appOfTheDayClicked(){		
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();

		// A video is shown if any of the three video sources reports one available; otherwise an
		// interstitial is shown with a "Sorry" popup.
		if (GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ()._isChartboostHasRewardedVideo () || (GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().isLeadboltVideoAvailable ()) || (GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().isUnityAdsVideoAvailable ())) {
			GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showVideoAd();
		} else {
			GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd();
			GameObject.Find ("PopupManager").GetComponent<PopUpManager>().DisplayPopUp();
			GameObject.Find ("PopupManager").GetComponent<PopUpManager>().popUpHeadingText.text = "Sorry";
			GameObject.Find ("PopupManager").GetComponent<PopUpManager>().popUpMessageText.text = "No Game Available. Please try again later!";
		}
	}

	public void cameraIconClicked(){
		// Cycles the views 1 → 2 → 3 → 1 by changing the follow distance and height: view 2 uses
		// 28.4/50.2, view 3 uses 47/27 and view 1 uses 35/14. Swipe rotation is turned off in
		// views 2 and 3 and back on in view 1.
		if(currentCamera == 1){
			currentCamera	=	2;
			GameObject.Find("touchControl").GetComponent<touchControl>().enabled = false;
			mainCamera.gameObject.GetComponent<RCCCarCamera>().enabled = true;

			mainCamera.GetComponent<RCCCarCamera>().distance = 28.4f;
			mainCamera.GetComponent<RCCCarCamera>().height = 50.2f;

		}else if(currentCamera == 2){
			currentCamera	=	3;
			GameObject.Find("touchControl").GetComponent<touchControl>().enabled = false;
			mainCamera.GetComponent<RCCCarCamera>().distance = 47f;
			mainCamera.GetComponent<RCCCarCamera>().height = 27f;
		}else if(currentCamera == 3){
			currentCamera	=	1;
			GameObject.Find("touchControl").GetComponent<touchControl>().enabled = true;
			mainCamera.GetComponent<RCCCarCamera>().distance = 35;
			mainCamera.GetComponent<RCCCarCamera>().height = 14;
		}
	}

}
