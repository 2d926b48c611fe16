// Stand-in of the touch joystick package (not the package): only the members that the game's
// scripts call. The joystick keeps the animal it steers; no movement.
using UnityEngine;

public abstract class CNAbstractController : MonoBehaviour {
}

public class CNJoystick : CNAbstractController {

	public GameObject	mainAnimal;

	public void setMainAnimal(GameObject animal){
		mainAnimal	=	animal;
	}
}

public class Controller3DExample : MonoBehaviour {

	public CNAbstractController	MovementJoystick;
}
