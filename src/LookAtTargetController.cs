using UnityEngine;

/// <summary>
/// Sits on an animal's "Arrow_Pointer" and turns it toward Target, the trailer slot that is next.
/// </summary>
public class LookAtTargetController : MonoBehaviour {

	public Transform	Target;

	void Update () {
		if(Target != null){
			transform.LookAt(Target);
		}
	}
}
