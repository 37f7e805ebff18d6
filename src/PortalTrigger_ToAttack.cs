/*
 * When the player enters this trigger, the screen fades in and a coroutine moves them to
 * TargetLoc, fades back out, then swaps the old tutorial for the next one.
 */
using UnityEngine;
using System.Collections;

public class PortalTrigger_ToAttack : MonoBehaviour {
	public GameObject FadeScreen;
	public Transform TargetLoc;
	public GameObject OldTutorial;
	public GameObject OldHint;
	public GameObject NextTutor;
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player"){
			OldHint.SetActive(false);
			FadeScreen.SetActive(true);
			FadeScreen.SendMessage("FadeIn", 1.0f);
			StartCoroutine(MovePlayer(other.gameObject));
		}
	}

	IEnumerator MovePlayer(GameObject cha){
		// The first wait lets the fade run before the teleport, and the last lets the fade-out run
		// before the tutorials swap.
		yield return new WaitForSeconds (1);
		cha.transform.position = TargetLoc.position;
		cha.transform.rotation = TargetLoc.rotation;
		yield return new WaitForSeconds(1);
		FadeScreen.SendMessage("FadeOut", 1.0f);
		yield return new WaitForSeconds(1);
		OldTutorial.SetActive (false);
		NextTutor.SetActive (true);
	}
}
