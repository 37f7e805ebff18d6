/*
 * Runs the jump step of a tutorial: on start it clears the black screen with a zero-time fade and
 * pops up the jump window, and confirming that window unlocks jumping and shows the jump button
 * and target.
 */
using UnityEngine;

public class Jumping : MonoBehaviour {
	public TouchScreenInput InPutController;
	public GameObject BlackScreen;	
	public GameObject JumpPopupWindow;
	public GameObject Hint;
	public GameObject JumpButton;
	public GameObject TargetLoc;
	// Use this for initialization
	void Start () {
		BlackScreen.SetActive (true);
		BlackScreen.SendMessage ("FadeOut", (object)0.0f);
		JumpPopupWindow.SetActive (true);
		JumpPopupWindow.GetComponent<Animation> ().Play ("TutorialPopout");
	}

	public void OnJumpComfirm(){
		JumpPopupWindow.SetActive (false);
		Hint.SetActive (true);

		// Both flags are set together, so single and double jumps unlock in the same step.
		InPutController.Jump = true;
		InPutController.DoubleJump = true;
		JumpButton.SetActive (true);
		TargetLoc.SetActive (true);
	}
}
