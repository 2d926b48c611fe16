using UnityEngine;

/// <summary>
/// Plays the game's music on its AudioSource.
/// </summary>
public class MusicManager : MonoBehaviour {

	public void pauseMusic(){
		GetComponent<AudioSource>().Pause();
	}
}
