/*
 * When a Player-tagged collider enters the trigger, posts a sound event, then loads the named
 * scene after a delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class winfx : MonoBehaviour {

	public string level;
	public int timeNext;


	/// <summary>
	/// Called once when a collider enters.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Player") {
			AkSoundEngine.PostEvent ("WINFX", gameObject);
			AkSoundEngine.SetRTPCValue ("WINFX", Time.time % 1900);
			// Delay is in seconds, and nextLevel is looked up by name, so renaming that method
			// breaks this call.
			Invoke ("nextLevel", timeNext);
		}
	}

	public void nextLevel () {
		SceneManager.LoadScene (level);
	}
}
