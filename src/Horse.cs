/*
 * Turns a wandering farm animal into cargo once its trigger touches the trailer slot whose name
 * matches the next slot number held in MainGameScript.horseEntered. On that touch it hides the
 * animal's guide arrow, stops its movement, plays an idle clip and turns it to a fixed yaw. It
 * then renames itself so later searches skip it, bumps the shared counter and calls
 * switchToHorseMode, which either hands control to the next animal or returns to the truck. Last,
 * it is parented to the trailer and stripped of its movement and physics components.
 */
using UnityEngine;

public class Horse : MonoBehaviour {

	/// <summary>
	/// Only one of these flags is meant to be set; when isCow and isHorse are both false, the
	/// "idle2" clip on the legacy Animation component is used.
	/// </summary>
	public bool isCow;
	public bool isHorse;
	public bool isSheep;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider col){
		
		int horseEntered	=	GameObject.Find("ScriptManager").GetComponent<MainGameScript>().horseEntered;

		// Slots are numbered from 1, so with horseEntered at 0 only "AnimalCollider_1" is accepted
		// and touching any other slot does nothing.
		if(col.gameObject.name  ==  "AnimalCollider_"+(horseEntered+1)){

			disableArrowFromHorse();
		
			this.gameObject.GetComponent<Controller3DExample>().enabled	=	false;

			if(isCow){
				this.gameObject.GetComponent<Animation>().CrossFade("idle3",0);
			}else if(isHorse){
				this.gameObject.GetComponent<Animator>().CrossFade("idle_sta",0);
			}else{
				this.gameObject.GetComponent<Animation>().CrossFade("idle2",0);
			}

			this.gameObject.transform.localEulerAngles	=	new Vector3(this.transform.localEulerAngles.x,212,this.transform.localEulerAngles.z);

			// The rename must happen before switchToHorseMode runs, because that method picks the
			// next animal by skipping children named "ANIMAL_PLACED".
			this.gameObject.name = "ANIMAL_PLACED";
			GameObject.Find("ScriptManager").GetComponent<MainGameScript>().horseEntered++;

			GameObject.Find("ScriptManager").GetComponent<MainGameScript>().switchToHorseMode();

			GameObject trailer	=	FindObjectOfType<RCCTruckTrailer>().gameObject;

			foreach(Transform level in GameObject.Find("ScriptManager").GetComponent<MainGameScript>().mainLevelsContainer.transform){
				if(level.gameObject.name == "Level_"+GameObject.Find("ScriptManager").GetComponent<MainGameScript>().levelNumber){
					foreach(Transform horseContainer in level){
						if(horseContainer.gameObject.name == "Horses"){
							// The body works on this animal, not on the loop variable, once per
							// child of the level's "Horses" object. Destroy is deferred to the end
							// of the frame, so this script keeps running after destroying itself.
							foreach(Transform horse in horseContainer){
								this.transform.parent	=	trailer.transform;
								Destroy(this.GetComponent<Controller3DExample>());
								Destroy(GetComponent<Horse>());
								Destroy(GetComponent<Rigidbody>());
								Destroy(GetComponent<CharacterController>());
								Destroy(GetComponent<BoxCollider>());

								this.transform.localPosition	=	new Vector3(this.transform.localPosition.x,0f,this.transform.localPosition.z);

							}
						}
					}
				}
			}

			// Snaps the animal onto the slot collider's world position, after it has been parented
			// to the trailer.
			this.gameObject.transform.position = col.gameObject.transform.position;
		}
	}

	void disableArrowFromHorse(){
		
		foreach(Transform horseObjects in this.gameObject.transform){
			if(horseObjects.gameObject.name=="Arrow_Pointer"){
				horseObjects.gameObject.SetActive(false);
			}
		}
	}
}
