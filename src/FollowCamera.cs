using UnityEngine;

/// <summary>
/// While enabled, keeps the camera behind and above the steered animal, looking at it.
/// </summary>
public class FollowCamera : MonoBehaviour {

	public Rigidbody	playerRigid;
	public Transform	playerCar;
	Vector3				offset	=	new Vector3(0,6,-10);

	void LateUpdate () {
		if(playerCar != null){
			transform.position	=	playerCar.position + offset;
			transform.LookAt(playerCar);
		}
	}
}
