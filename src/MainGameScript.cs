/*
 * Runs one level of the truck game. At start it reads the level, time limit, game mode and
 * steering choice from PlayerPrefs, then places the truck at the level's "SpawnPoint" and counts
 * the animals under "Horses". Each Horse that reaches its trailer slot raises horseEntered and
 * calls switchToHorseMode. That method then hands the joystick and follow camera to the next
 * unplaced animal or, once horseEntered equals horseCount, loads every animal onto the trailer and
 * returns to truck control. In mode 1 a countdown runs each frame and loads another scene when it
 * reaches zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainGameScript : MonoBehaviour {

	public GameObject	mainCar;
	public GameObject	CNControlCamera;
	public CNAbstractController	joyStickGameObject;
	public GameObject	rcccanvasGameObject;
	public GameObject	carRamp;
	[HideInInspector]
	public int			levelNumber;
	[HideInInspector]
	public int			horseEntered;
	[HideInInspector]
	public int			horseCount;
	[HideInInspector]
	public GameObject	mainLevelsContainer;
	/// <summary>
	/// Seconds left on the countdown, loaded per level from the "level&lt;N&gt;Time" key.
	/// </summary>
	protected float		timer;
	public Text			text_timer;
	protected float		timeSpend;

	// Use this for initialization
	void Start () {

		GameObject.Find("MusicManager").GetComponent<MusicManager>().pauseMusic();

		levelNumber 		=	PlayerPrefs.GetInt("levelSelected");
		timer				=	PlayerPrefs.GetFloat("level"+levelNumber+"Time");
		horseEntered		=	0;
		horseCount			=	0;

		// For example, timer = 125 gives minutes "02" and seconds "05", shown as "02:05".
		string minutes		=	Mathf.Abs(Mathf.Floor(timer / 60)).ToString("00");
		string seconds		= 	Mathf.Abs(Mathf.Floor(timer % 60)).ToString("00");
		string formattedTime 	= 	minutes + ":" + seconds;

		text_timer.text	=	formattedTime;

		mainLevelsContainer	=	GameObject.Find("Levels");

		foreach(Transform level in mainLevelsContainer.transform){
			if(level.gameObject.name == "Level_"+levelNumber){

				// Only mode 1 activates the level here; in other modes the level keeps the active
				// state it has in the scene.
				if(PlayerPrefs.GetInt("modeSelected") == 1){
					level.gameObject.SetActive(true);
				}

				foreach(Transform childObjects in level){
					if(childObjects.gameObject.name == "SpawnPoint"){
						mainCar.transform.position = childObjects.position;
						mainCar.transform.rotation = childObjects.rotation;
					}
				}
			}
		}

		foreach(Transform level in mainLevelsContainer.transform){
			if(level.gameObject.name == "Level_"+levelNumber){
				foreach(Transform horseContainer in level){
					if(horseContainer.gameObject.name == "Horses"){
						foreach(Transform horse in horseContainer){
							horseCount++;
						}
					}
				}
			}
		}

		// Values 1, 2 and 3 pick plain, tilt or steering-wheel steering; any other value leaves
		// the controller's own settings.
		if(PlayerPrefs.GetInt("controlsSelected") == 3){
			mainCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer	=	false;
			mainCar.GetComponent<RCCCarControllerV2>().steeringWheelControl		=	true;
		}else if(PlayerPrefs.GetInt("controlsSelected") == 2){
			mainCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer	=	true;
			mainCar.GetComponent<RCCCarControllerV2>().steeringWheelControl		=	false;
		}else if(PlayerPrefs.GetInt("controlsSelected") == 1){
			mainCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer	=	false;
			mainCar.GetComponent<RCCCarControllerV2>().steeringWheelControl		=	false;
		}

		if(PlayerPrefs.GetInt("modeSelected") == 2){
			// Hides the timer text's parent panel, since mode 2 has no countdown.
			text_timer.transform.parent.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Time.deltaTime is 0 while the pause screen sets timeScale to 0, so the countdown stops
		// while paused.
		if(PlayerPrefs.GetInt("modeSelected") == 1){
			timer 		-= 	Time.deltaTime;
			timeSpend += Time.deltaTime;

			PlayerPrefs.SetFloat("timeSpentInGame",timeSpend);
			PlayerPrefs.Save();

			string minutes	=	Mathf.Abs(Mathf.Floor(timer / 60)).ToString("00");
			string seconds	= 	Mathf.Abs(Mathf.Floor(timer % 60)).ToString("00");
			string formattedTime 	= 	minutes + ":" + seconds;

			text_timer.text	=	formattedTime;

			// This check holds on every frame once timer is at or below zero, starting levelEnded
			// again each frame until the scene changes.
			if(timer <= 0){
				StartCoroutine(levelEnded());
			}
		}
	}

	public void switchToHorseMode(){

		GameObject trailer	=	null;
		foreach(Transform child in mainCar.transform){
			if(child.name == "Trailer"){
				trailer	=	child.gameObject;
			}
		}
		// Falls back to an empty object so the reparenting and arrow lookup below always have a
		// non-null trailer.
		if(trailer == null){
			trailer	=	new GameObject();
		}

		// When every animal is placed, each one under "Horses" is moved onto the trailer, with
		// local height 0 and its movement and physics components removed.
		if(horseEntered == horseCount){
			switchToCarMode();

			foreach(Transform level in mainLevelsContainer.transform){
				if(level.gameObject.name == "Level_"+levelNumber){
					foreach(Transform horseContainer in level){
						if(horseContainer.gameObject.name == "Horses"){
							foreach(Transform horse in horseContainer){
								Debug.Log(horse.gameObject.name);
								horse.transform.parent	=	trailer.transform;
								Destroy(horse.GetComponent<Controller3DExample>());
								Destroy(horse.GetComponent<Horse>());
								Destroy(horse.GetComponent<Rigidbody>());
								Destroy(horse.GetComponent<CharacterController>());
								Destroy(horse.GetComponent<BoxCollider>());

								horse.transform.localPosition	=	new Vector3(horse.transform.localPosition.x,0f,horse.transform.localPosition.z);

							}
						}
					}
				}
			}

		}else{
			// Otherwise control moves to an animal: the joystick camera and FollowCamera are
			// turned on in place of the truck camera, and the ramp is shown.
			CNControlCamera.gameObject.SetActive(true);

			Camera.main.GetComponent<RCCCarCamera>().enabled	=	false;
			Camera.main.GetComponent<FollowCamera>().enabled	=	true;
			carRamp.gameObject.SetActive(true);


			foreach(Transform level in mainLevelsContainer.transform){
				if(level.gameObject.name == "Level_"+levelNumber){
					foreach(Transform horseContainer in level){
						if(horseContainer.gameObject.name == "Horses"){

							foreach(Transform horse in horseContainer){
								// Picks the first child not yet renamed by Horse, and the return
								// means only one animal is under control at a time. For example,
								// after the first placement horseEntered is 1, so the arrow aims
								// at "AnimalCollider_2".
								if(horse.gameObject.name != "ANIMAL_PLACED"){
									horse.GetComponent<Horse>().enabled	=	true;
									FindObjectOfType<CNJoystick>().gameObject.GetComponent<CNJoystick>().setMainAnimal(horse.gameObject);
									horse.GetComponent<Controller3DExample>().MovementJoystick = joyStickGameObject;
									horse.GetComponent<Controller3DExample>().enabled = true;


									Camera.main.GetComponent<FollowCamera>().playerRigid		=	horse.GetComponent<Rigidbody>();
									Camera.main.GetComponent<FollowCamera>().playerCar			=	horse.transform;

									setArrowForHorse(horse.gameObject,trailer);



									return;
								}
							}
						}
					}
				}
			}


		}
	}

	/// <summary>
	/// Turns on the animal's "Arrow_Pointer" child and aims it at the trailer slot with the same
	/// name that Horse.OnTriggerEnter accepts. This relies on horseEntered having been increased
	/// before the call.
	/// </summary>
	void setArrowForHorse(GameObject horse,GameObject trailer){

		foreach(Transform horseObjects in horse.transform){
			if(horseObjects.gameObject.name=="Arrow_Pointer"){
				horseObjects.gameObject.SetActive(true);

				foreach(Transform trailerObjects in trailer.transform){
					if(trailerObjects.gameObject.name=="AnimalColliders"){
						foreach(Transform trailerObject in trailerObjects){
							if(trailerObject.gameObject.name == "AnimalCollider_"+(horseEntered+1)){
								horseObjects.gameObject.GetComponent<LookAtTargetController>().Target	=	trailerObject;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Restarts the truck engine, shows the truck's UI canvas and gives the camera back to
	/// RCCCarCamera.
	/// </summary>
	public void switchToCarMode(){
		FindObjectOfType<RCCCarControllerV2>().gameObject.GetComponent<RCCCarControllerV2>().KillOrStartEngine(1);
		rcccanvasGameObject.gameObject.SetActive(true);

		CNControlCamera.gameObject.SetActive(false);

		Camera.main.GetComponent<RCCCarCamera>().enabled	=	true;
		Camera.main.GetComponent<FollowCamera>().enabled	=	false;
		carRamp.gameObject.SetActive(false);
	}

	/// <summary>
	/// Timeout path: loads the scene at build index 4 after 2.75 seconds.
	/// </summary>
	IEnumerator levelEnded(){
		yield return new WaitForSeconds(2.75f);
		Application.LoadLevel(4);
	}

	/// <summary>
	/// Public entry for the success path, which loads the scene at build index 3 after the same
	/// 2.75 second delay.
	/// </summary>
	public void levelCompleted(){
		StartCoroutine(finish());
	}

	IEnumerator finish(){
		yield return new WaitForSeconds(2.75f);
		Application.LoadLevel(3);
	}
}
