using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game scene: lays out the objects that the scripts look up, wired
/// as the scene holds them, runs frames, and turns commands into keys, touches, clicks and trigger contacts.
/// </summary>
public class GameScene {

	/// <summary>
	/// Seconds per simulated frame; Wait(1) runs Math.Round(1 / 0.1) = 10 frames, and the rounding
	/// absorbs float error in the division.
	/// </summary>
	public const float			frameLength	=	0.1f;
	public MainGameScript		script;
	public MainGameUIManager	ui;
	public CNJoystick			joystick;
	public touchControl			touch;
	public PopUpManager			popup;
	public AdsInappManager		ads;
	public Transform			slots;

	public GameScene(int level, int mode, int controls, float seconds){
		// Makes float.Parse in Do accept a dot as the decimal mark, and makes the status numbers
		// print with one, whatever the machine's locale.
		CultureInfo.CurrentCulture	=	CultureInfo.InvariantCulture;
		// Must come first: it empties the object list that each new GameObject joins and deletes
		// all prefs, so prefs set before it would be lost.
		Engine.Reset();
		Screen.width	=	1000;
		Screen.height	=	600;
		PlayerPrefs.SetInt("levelSelected",level);
		PlayerPrefs.SetInt("modeSelected",mode);
		PlayerPrefs.SetInt("controlsSelected",controls);
		PlayerPrefs.SetFloat("level"+level+"Time",seconds);

		Transform levels	=	Make("Levels",null).transform;
		// The spawn rotation is 90 degrees times the level number, so level 1 faces 90 and level 2
		// faces 180.
		MakeLevel(levels,1,new Vector3(0,0,40),"Horse","Cow","Sheep");
		MakeLevel(levels,2,new Vector3(60,0,0),"Sheep","Horse");

		GameObject truck	=	Make("Truck",null);
		RCCCarControllerV2 controller	=	truck.AddComponent<RCCCarControllerV2>();
		// The controller's own settings, which controls other than 1, 2 and 3 leave as they are.
		controller.useAccelerometerForSteer	=	true;
		controller.steeringWheelControl		=	true;
		GameObject trailer	=	Make("Trailer",truck.transform,0,0,-8);
		trailer.AddComponent<RCCTruckTrailer>();
		slots	=	Make("AnimalColliders",trailer.transform).transform;
		for(int i = 1; i <= 3; i++){
			// The slots sit one unit up at local z -2, -4 and -6 behind the trailer; the enter
			// command finds them by these names.
			Make("AnimalCollider_"+i,slots,0,1,-2*i).AddComponent<BoxCollider>();
		}

		GameObject camera	=	Make("MainCamera",null);
		camera.tag	=	"MainCamera";
		camera.AddComponent<Camera>();
		RCCCarCamera carCamera	=	camera.AddComponent<RCCCarCamera>();
		carCamera.distance	=	35;
		carCamera.height	=	14;
		camera.AddComponent<FollowCamera>().enabled	=	false;

		script	=	Make("ScriptManager",null).AddComponent<MainGameScript>();
		script.mainCar	=	truck;
		script.CNControlCamera	=	Make("CNControlCamera",null);
		script.CNControlCamera.SetActive(false);
		joystick	=	Make("CNJoystick",script.CNControlCamera.transform).AddComponent<CNJoystick>();
		script.joyStickGameObject	=	joystick;
		script.rcccanvasGameObject	=	Make("RCCCanvas",null);
		script.carRamp	=	Make("Ramp",null);
		script.carRamp.SetActive(false);
		script.text_timer	=	Make("Timer",Make("TimerPanel",null).transform).AddComponent<Text>();

		ui	=	Make("UI",null).AddComponent<MainGameUIManager>();
		ui.gearImage	=	Make("GearButton",ui.transform).AddComponent<Image>();
		ui.GearSprite	=	new Sprite[]{ new Sprite{ name = "reverse" }, new Sprite{ name = "drive" } };
		ui.gearImage.sprite	=	ui.GearSprite[1];
		ui.mainTruck	=	truck;
		ui.pauseCanvas	=	Make("PauseCanvas",null);
		ui.pauseCanvas.SetActive(false);
		ui.mainCamera	=	camera;

		touch	=	Make("touchControl",null).AddComponent<touchControl>();
		touch.mainCamera	=	camera;
		touch.minSwipeDistX	=	30;
		touch.minSwipeDistY	=	30;

		// The AudioSource shares MusicManager's object, so its GetComponent finds it; the music
		// starts playing here.
		Make("MusicManager",null).AddComponent<MusicManager>().gameObject.AddComponent<AudioSource>().Play();
		Make("SoundManager",null).AddComponent<SoundManager>().gameObject.AddComponent<AudioSource>();
		ads	=	Make("AdsInAppManager",null).AddComponent<AdsInappManager>();
		Make("CrossPromotion",null).AddComponent<CrossPromotion>();
		popup	=	Make("PopupManager",null).AddComponent<PopUpManager>();
		// PopUpManager shows the popup by activating the heading's parent, which is this panel;
		// Status checks the same object.
		GameObject panel	=	Make("PopupPanel",popup.transform);
		panel.SetActive(false);
		popup.popUpHeadingText	=	Make("Heading",panel.transform).AddComponent<Text>();
		popup.popUpMessageText	=	Make("Message",panel.transform).AddComponent<Text>();

		// Runs Start, then Update and LateUpdate, on the enabled behaviours of active objects; the
		// inactive levels and CNControlCamera get no Start yet.
		Engine.Frame(frameLength);
	}

	static void MakeLevel(Transform levels, int number, Vector3 spawn, params string[] animals){
		GameObject level	=	Make("Level_"+number,levels);
		level.SetActive(false);
		Transform spawnPoint	=	Make("SpawnPoint",level.transform).transform;
		spawnPoint.position	=	spawn;
		spawnPoint.rotation	=	Quaternion.Euler(0,90*number,0);
		Transform horses	=	Make("Horses",level.transform).transform;
		for(int i = 0; i < animals.Length; i++){
			// Animals line up along local x from 10 in steps of 5, so three animals stand at 10,
			// 15 and 20, all at z 10.
			GameObject animal	=	Make(animals[i],horses,10+5*i,0,10);
			Horse horse	=	animal.AddComponent<Horse>();
			horse.isHorse	=	animals[i] == "Horse";
			horse.isCow		=	animals[i] == "Cow";
			horse.isSheep	=	animals[i] == "Sheep";
			if(horse.isHorse){
				animal.AddComponent<Animator>();
			}else{
				animal.AddComponent<Animation>();
			}
			animal.AddComponent<Controller3DExample>().enabled	=	false;
			animal.AddComponent<Rigidbody>();
			animal.AddComponent<CharacterController>();
			animal.AddComponent<BoxCollider>();
			GameObject arrow	=	Make("Arrow_Pointer",animal.transform,0,3,0);
			arrow.SetActive(false);
			arrow.AddComponent<LookAtTargetController>();
		}
	}

	static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0){
		GameObject made	=	new GameObject(name);
		// The parent is set before localPosition because the parent setter keeps the world
		// position; the next line then makes the coordinates relative to the parent.
		made.transform.parent	=	parent;
		made.transform.localPosition	=	new Vector3(x,y,z);
		return made;
	}

	public static Transform Child(Transform parent, string name){
		// Searches direct children only and returns the first with that name, or null if there is
		// none.
		return parent.Cast<Transform>().FirstOrDefault(child => child.name == name);
	}

	public bool loaded { get { return Application.loadedLevel >= 0; } }

	public void Wait(float seconds){
		// Stops early once a scene load has happened, so no frames run on the unloaded scene;
		// Wait(0.04) rounds to zero frames.
		for(int frames = (int)Math.Round(seconds / frameLength); frames > 0 && !loaded; frames--){
			Engine.Frame(frameLength);
		}
	}

	/// <summary>Carries out one typed command; returns what could not be read, else null.</summary>
	public string Do(string line){
		// An empty line leaves no words, so words[0] throws IndexOutOfRangeException and the catch
		// reports the line as unreadable.
		string[] words	=	line.Split(' ',StringSplitOptions.RemoveEmptyEntries);
		try{
			switch(words[0]){
			case "wait":
				Wait(float.Parse(words[1]));
				return null;
			case "key":
				// An unknown key name throws ArgumentException; the key stays down for this frame
				// only, since Engine.Frame clears Input at its end.
				Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
				Engine.Frame(frameLength);
				return null;
			case "click":
				foreach(MonoBehaviour target in new MonoBehaviour[]{ ui, script }){
					// DeclaredOnly keeps inherited members out, and the UI manager is searched
					// before the script; the call runs no frame.
					MethodInfo method	=	target.GetType().GetMethod(words[1],BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
					if(method != null){
						method.Invoke(target,null);
						return null;
					}
				}
				return "no button " + words[1];
			case "enter":
				Horse animal	=	joystick.mainAnimal?.GetComponent<Horse>();
				Transform slot	=	Child(slots,"AnimalCollider_"+int.Parse(words[1]));
				if(animal == null || slot == null){
					return "no animal steered, or no such slot";
				}
				// Calls the trigger handler directly with the slot's collider and runs no frame.
				animal.OnTriggerEnter(slot.GetComponent<Collider>());
				return null;
			case "swipe":
				// Reads x0 y0 x1 y1 n: one Began frame at the first point, then n Moved frames at
				// the second, set again each frame because Frame clears touches; "swipe 500 300
				// 560 400 5" runs 6 frames.
				float[] at	=	words.Skip(1).Select(float.Parse).ToArray();
				Input.touches	=	new Touch[]{ new Touch{ position = new Vector2(at[0],at[1]), phase = TouchPhase.Began } };
				Engine.Frame(frameLength);
				for(int i = 0; i < at[4]; i++){
					Input.touches	=	new Touch[]{ new Touch{ position = new Vector2(at[2],at[3]), phase = TouchPhase.Moved } };
					Engine.Frame(frameLength);
				}
				return null;
			}
			return "unknown command " + words[0];
		}catch(Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException){
			return "can't read \"" + line + "\"";
		}
	}

	/// <summary>What the screen shows, read from the objects.</summary>
	public string Status(){
		if(loaded){
			return "scene " + Application.loadedLevel + " loaded";
		}
		string steering	=	"truck";
		if(script.CNControlCamera.activeSelf){
			Transform target	=	Child(joystick.mainAnimal.transform,"Arrow_Pointer").GetComponent<LookAtTargetController>().Target;
			steering	=	joystick.mainAnimal.name + ", arrow at " + (target == null ? "nothing" : target.name);
		}
		RCCCarCamera carCamera	=	ui.mainCamera.GetComponent<RCCCarCamera>();
		FollowCamera follow		=	ui.mainCamera.GetComponent<FollowCamera>();
		string camera	=	follow.enabled ? "follow camera on " + follow.playerCar.name : "car camera " + (carCamera.enabled ? "" : "off ") + carCamera.distance + "/" + carCamera.height;
		string status	=	"timer " + (script.text_timer.gameObject.activeInHierarchy ? script.text_timer.text : "hidden")
			+ " | animals " + script.horseEntered + "/" + script.horseCount
			+ " | steering " + steering
			+ " | " + camera
			+ " | gear " + ui.gearImage.sprite.name
			+ (ui.pauseCanvas.activeSelf ? " | paused" : " | playing")
			+ " | view " + touch.transform.localEulerAngles.x + "/" + touch.transform.localEulerAngles.y
			+ " | scene game";
		if(popup.popUpHeadingText.transform.parent.gameObject.activeSelf){
			status	+=	" | popup " + popup.popUpHeadingText.text + ": " + popup.popUpMessageText.text;
		}
		return status;
	}
}
