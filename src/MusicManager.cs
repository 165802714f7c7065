/*
 * Persists across scenes and picks the track by the loaded scene's build index: index 1 plays the
 * first clip, 2 to 4 the second, 5 and above the third, and other indices leave the music
 * unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour {

	public AudioClip[] soundTrack;
	public AudioSource audioSource;

	void Start () {
		DontDestroyOnLoad (gameObject);
		SceneManager.sceneLoaded += LevelLoaded;
	}

	void LevelLoaded (Scene level, LoadSceneMode mode){
		if (level.buildIndex == 1) { // Main Menu
			// Checking the current clip keeps a shared track playing through a scene change
			// instead of restarting it.
			if (audioSource.clip != soundTrack [0]) {  
				audioSource.clip = soundTrack [0];
				audioSource.Play();
			}
		} else if (level.buildIndex == 2) { // Singleplayer
			if (audioSource.clip != soundTrack [1]) {
				audioSource.clip = soundTrack [1];
				audioSource.Play();
			}
		} else if (level.buildIndex == 3) {
			if (audioSource.clip != soundTrack [1]) {
				audioSource.clip = soundTrack [1];
				audioSource.Play();
			}
		} else if (level.buildIndex == 4) {
			if (audioSource.clip != soundTrack [1]) {
				audioSource.clip = soundTrack [1];
				audioSource.Play();
			}
		} else if (level.buildIndex >= 5) {
			if (audioSource.clip != soundTrack [2]) {
				audioSource.clip = soundTrack [2];
				audioSource.Play();
			}
		}
	}
}
