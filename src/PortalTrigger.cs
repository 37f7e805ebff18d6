/*
 * When an object tagged Player enters this trigger, hides the hint, fades the screen in over one
 * second and, two seconds later, loads the TrainingLab scene.
 */
using UnityEngine;
using System.Collections;

public class PortalTrigger : MonoBehaviour {
	public GameObject Hint;
	public GameObject FadeScreen;
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player"){
			Hint.SetActive(false);
			FadeScreen.SetActive(true);
			FadeScreen.SendMessage("FadeIn", 1.0f);
			StartCoroutine(LoadScence());
		}
	}
	
	IEnumerator LoadScence(){
		yield return new WaitForSeconds(2);
		Application.LoadLevel("TrainingLab");
	}
}
