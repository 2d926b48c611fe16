// Stand-in of the car controller package (not the package): only the members that the game's
// scripts call, keeping the state that each call sets. No driving.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {

	public bool	useAccelerometerForSteer;
	public bool	steeringWheelControl;
	public bool	engineRunning;
	// 1 drive, -1 reverse.
	public int	direction = 1;

	// 1 starts the engine, anything else stops it.
	public void KillOrStartEngine(int start){
		engineRunning	=	start == 1;
	}

	public void rGear(){
		direction	=	-1;
	}

	public void dGear(){
		direction	=	1;
	}
}

public class RCCCarCamera : MonoBehaviour {

	public float	distance;
	public float	height;
}

public class RCCTruckTrailer : MonoBehaviour {
}
