/*
 * Handles quitting with a one-time rating prompt: this object shows itself until the player
 * accepts rating, which is remembered in PlayerPrefs.
 */
using UnityEngine;

public class RateBeforeQuit : MonoBehaviour {

	void Start () {
	}
	
	public void ReadyToQuit () {
		if(PlayerPrefs.GetInt("HaveRated", 0) != 1) {
			gameObject.SetActive(true);
		}else {
			Application.Quit();
		}
	}
	
	public void RateTheGamePos () {
		PlayerPrefs.SetInt("HaveRated", 1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.LocalWarfarePortable");
		Application.Quit();
	}
	
	public void RateTheGameNag () {
		Application.Quit();
	}
}
