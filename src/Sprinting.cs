/*
 * Runs the sprint step: on start it hides the previous tutorial and clears the black screen,
 * StartSprinting shows the run button and popup, and confirming unlocks running and shows the
 * target and hint.
 */
using UnityEngine;

public class Sprinting : MonoBehaviour {
	public TouchScreenInput InputController;
	public GameObject PopSprintWindow;
	public GameObject BlackScreen;
	public GameObject OldTutorial;
	public GameObject RunButtom;
	public GameObject Target;
	public GameObject Hint;
	// Use this for initialization
	void Start () {
		OldTutorial.SetActive (false);
		BlackScreen.SendMessage("FadeOut", (object)0.0f);
	}
	
	/// <summary>
	/// Private, but reached through the StartSprinting message that Rotating sends.
	/// </summary>
	void StartSprinting(){
		RunButtom.SetActive (true);
		PopSprintWindow.SetActive (true);
		PopSprintWindow.GetComponent<Animation> ().Play ("TutorialPopout");
	}
	
	public void OnSprintComfirm(){
		PopSprintWindow.SetActive (false);
		InputController.Run = true;
		Target.SetActive(true);
		Hint.SetActive (true);
	}
}
