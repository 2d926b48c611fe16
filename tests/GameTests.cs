/*
 * Checks the game's scripts through GameScene. Each test builds a fresh scene, which resets the
 * engine's static state, then drives it by calls, commands and waits of 0.1-second frames and
 * asserts on the objects. The constructor's own frame counts in every timing, so a test's waits
 * plus one frame give the seconds played.
 */
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	[Fact]
	public void StartsTheChosenLevel(){
		GameScene scene	=	new GameScene(1,1,3,125);
		Assert.NotNull(GameObject.Find("Level_1"));
		// Level 1's spawn point is (0,0,40) with a rotation of 90 times 1, as MakeLevel sets it;
		// the truck is expected there.
		Assert.Equal(new Vector3(0,0,40),scene.script.mainCar.transform.position);
		Assert.Equal(90,scene.script.mainCar.transform.rotation.eulerAngles.y);
		Assert.Equal(3,scene.script.horseCount);
		Assert.Equal("02:04",scene.script.text_timer.text);
		// The constructor set this true, so controls 3 expects the script to clear it.
		Assert.False(scene.script.mainCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer);
		// The constructor started the music, so this expects the scene to pause it.
		Assert.False(GameObject.Find("MusicManager").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TimedPlayCountsDownThenEnds(){
		GameScene scene	=	new GameScene(1,1,3,3);
		Assert.Equal("00:02",scene.script.text_timer.text);
		scene.Wait(1);
		Assert.Equal("00:01",scene.script.text_timer.text);
		// Eleven frames have run, the constructor's one plus the ten from Wait(1), which gives 1.1
		// seconds to three decimal places.
		Assert.Equal(1.1f,PlayerPrefs.GetFloat("timeSpentInGame"),3);
		// Wait(4.4) runs 44 more frames, 5.5 seconds in all, without a load; the next 5 frames
		// reach 6 seconds and scene 4.
		scene.Wait(4.4f);
		Assert.False(scene.loaded);
		scene.Wait(0.5f);
		Assert.Equal(4,Application.loadedLevel);
	}

	[Fact]
	public void LoadsTheAnimalsInTurn(){
		GameScene scene	=	new GameScene(1,1,3,125);
		scene.script.switchToHorseMode();
		// Slot 1's animal is the Horse, the only one with an Animator; the Cow and the Sheep use
		// Animation.
		string[] idle	=	{ "idle_sta", "idle3", "idle2" };
		for(int slot = 1; slot <= 3; slot++){
			GameObject animal	=	scene.joystick.mainAnimal;
			Assert.Equal(animal.transform,Camera.main.GetComponent<FollowCamera>().playerCar);
			Assert.True(animal.GetComponent<Controller3DExample>().enabled);
			Assert.Equal("AnimalCollider_"+slot,GameScene.Child(animal.transform,"Arrow_Pointer").GetComponent<LookAtTargetController>().Target.name);
			Assert.Null(scene.Do("enter "+slot));
			Assert.Equal(idle[slot-1],slot == 1 ? animal.GetComponent<Animator>().playing : animal.GetComponent<Animation>().playing);
			Assert.Equal("Trailer",animal.transform.parent.name);
			Assert.Equal(GameScene.Child(scene.slots,"AnimalCollider_"+slot).position,animal.transform.position);
			Assert.False(GameScene.Child(animal.transform,"Arrow_Pointer").gameObject.activeSelf);
		}
		Assert.True(scene.script.mainCar.GetComponent<RCCCarControllerV2>().engineRunning);
		Assert.True(Camera.main.GetComponent<RCCCarCamera>().enabled);
		Assert.False(Camera.main.GetComponent<FollowCamera>().enabled);
		Assert.False(scene.script.carRamp.activeSelf);
		Assert.False(scene.script.CNControlCamera.activeSelf);
	}

	[Fact]
	public void LevelCompletedLoadsSceneThree(){
		GameScene scene	=	new GameScene(1,1,3,125);
		scene.script.levelCompleted();
		// The first 27 frames after the call pass without a load, and the 28th loads scene 3.
		scene.Wait(2.7f);
		Assert.False(scene.loaded);
		scene.Wait(0.1f);
		Assert.Equal(3,Application.loadedLevel);
	}

	[Fact]
	public void GearShiftsToReverseThenDrive(){
		GameScene scene	=	new GameScene(1,1,3,125);
		scene.ui.gearShiftClicked();
		Assert.Equal(-1,scene.ui.mainTruck.GetComponent<RCCCarControllerV2>().direction);
		Assert.Equal(scene.ui.GearSprite[0],scene.ui.gearImage.sprite);
		scene.ui.gearShiftClicked();
		Assert.Equal(1,scene.ui.mainTruck.GetComponent<RCCCarControllerV2>().direction);
		Assert.Equal(scene.ui.GearSprite[1],scene.ui.gearImage.sprite);
	}

	[Fact]
	public void EscapePausesAndResumeGoesOn(){
		GameScene scene	=	new GameScene(1,1,3,125);
		scene.Do("key Escape");
		string held	=	scene.script.text_timer.text;
		scene.Wait(5);
		Assert.Equal(held,scene.script.text_timer.text);
		Assert.True(scene.ui.pauseCanvas.activeSelf);
		Assert.Equal("interstitial video ",scene.ads.shown);
		scene.ui.resumeClicked();
		scene.Wait(2);
		Assert.NotEqual(held,scene.script.text_timer.text);
		Assert.False(scene.ui.pauseCanvas.activeSelf);
	}

	[Fact]
	public void ReplayAndMainMenuLeaveThePause(){
		GameScene scene	=	new GameScene(1,1,3,125);
		scene.ui.pauseClicked();
		scene.ui.replayClicked();
		Assert.Equal(1,Application.loadedLevel);
		Assert.Equal(1,Time.timeScale);
		// A new scene resets loadedLevel to -1, so the next asserts see only the main-menu load.
		scene	=	new GameScene(1,1,3,125);
		// Fetched before leaving, because a load empties the object list and FindObjectOfType then
		// finds nothing.
		CrossPromotion crossPromotion	=	Object.FindObjectOfType<CrossPromotion>();
		scene.ui.pauseClicked();
		scene.ui.mainMenuClicked();
		Assert.Equal(0,Application.loadedLevel);
		Assert.Equal(1,Time.timeScale);
		Assert.True(crossPromotion.iconShown);
	}

	[Fact]
	public void AppOfTheDayShowsAVideoOrSaysSorry(){
		GameScene scene	=	new GameScene(1,1,3,125);
		scene.ui.appOfTheDayClicked();
		Assert.Equal("interstitial ",scene.ads.shown);
		Assert.Contains("popup Sorry: No Game Available",scene.Status());
		Assert.True(GameObject.Find("SoundManager").GetComponent<AudioSource>().isPlaying);
		scene	=	new GameScene(1,1,3,125);
		scene.ads.leadboltVideoReady	=	true;
		scene.ui.appOfTheDayClicked();
		Assert.Equal("video ",scene.ads.shown);
		Assert.DoesNotContain("popup",scene.Status());
	}

	[Fact]
	public void CameraPresetsCycle(){
		GameScene scene	=	new GameScene(1,1,3,125);
		RCCCarCamera carCamera	=	Camera.main.GetComponent<RCCCarCamera>();
		// Three clicks cycle through two presets and back to the 35/14 set in the constructor;
		// touch control is expected on only after the third click.
		float[,] presets	=	{ { 28.4f, 50.2f }, { 47, 27 }, { 35, 14 } };
		for(int i = 0; i < 3; i++){
			scene.ui.cameraIconClicked();
			Assert.Equal(presets[i,0],carCamera.distance);
			Assert.Equal(presets[i,1],carCamera.height);
			Assert.Equal(i == 2,scene.touch.enabled);
		}
	}

	[Fact]
	public void SwipeTurnsTheView(){
		GameScene scene	=	new GameScene(1,1,3,125);
		// One Began frame at (500,300), then five Moved frames at (560,400); the expected 355 is a
		// pitch of -5 kept in [0,360).
		scene.Do("swipe 500 300 560 400 5");
		Assert.Equal(new Vector3(355,5,0),scene.touch.transform.localEulerAngles);
		Assert.False(Camera.main.GetComponent<RCCCarCamera>().enabled);
	}

	[Fact]
	public void AnAnimalAtTheWrongSlotIsNotTaken(){
		GameScene scene	=	new GameScene(1,1,3,125);
		scene.script.switchToHorseMode();
		scene.Do("enter 2");
		Assert.Equal(0,scene.script.horseEntered);
		Assert.Equal("Horse",scene.joystick.mainAnimal.name);
		Assert.Equal("Horses",scene.joystick.mainAnimal.transform.parent.name);
	}

	[Fact]
	public void UntimedModeHidesTheTimerAndNeverEnds(){
		// Mode 2 with one second set: after 10 seconds the timer is expected to be hidden and
		// unchanged, with no load.
		GameScene scene	=	new GameScene(1,2,3,1);
		scene.Wait(10);
		Assert.False(scene.script.text_timer.gameObject.activeInHierarchy);
		Assert.Equal("00:01",scene.script.text_timer.text);
		Assert.False(scene.loaded);
	}

	[Theory]
	[InlineData(1,false,false)]
	[InlineData(2,true,false)]
	[InlineData(4,true,true)]
	public void ControlsChooseTheSteering(int controls, bool accelerometer, bool steeringWheel){
		// The constructor sets both flags true, so each row states what the script keeps for that
		// controls value.
		GameScene scene	=	new GameScene(1,1,controls,125);
		RCCCarControllerV2 controller	=	scene.script.mainCar.GetComponent<RCCCarControllerV2>();
		Assert.Equal(accelerometer,controller.useAccelerometerForSteer);
		Assert.Equal(steeringWheel,controller.steeringWheelControl);
	}

	[Fact]
	public void SwipesOutsideTheBandOrTooShortDoNothing(){
		GameScene scene	=	new GameScene(1,1,3,125);
		scene.Do("swipe 100 300 100 500 5");
		// The first swipe starts at x 100; the second moves 20 by 20, under the minimum of 30 set
		// in the constructor.
		scene.Do("swipe 500 300 520 320 5");
		Assert.Equal(new Vector3(0,0,0),scene.touch.transform.localEulerAngles);
		Assert.True(Camera.main.GetComponent<RCCCarCamera>().enabled);
	}

	[Fact]
	public void PitchIsHeldBetween335And20(){
		GameScene scene	=	new GameScene(1,1,3,125);
		scene.Do("swipe 500 300 500 500 40");
		// 335 is -25 wrapped into [0,360), where 40 Moved frames toward a higher y stop; 60 frames
		// toward a lower y stop at 20.
		Assert.Equal(335,scene.touch.transform.localEulerAngles.x);
		scene.Do("swipe 500 300 500 100 60");
		Assert.Equal(20,scene.touch.transform.localEulerAngles.x);
	}
}
