using UnityEngine;

/// <summary>
/// Plays the button click sound on its AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour {

	public void playSound(){
		GetComponent<AudioSource>().Play();
	}
}
