/*
 * Runs the weapon part of the tutorial: Start hides the hints, targets and ending fader and pops
 * up the automatic-fire window. Confirming it turns on auto-aim and shows the close target.
 * OnTargerDown, which targets send when knocked down, moves the flow on to aiming and then to
 * changing weapons. Pressing change weapon shows the ending hint and, after a fade, loads
 * MainMenu.
 */
using UnityEngine;
using System.Collections;

public class WeaponSystem : MonoBehaviour {
	public TouchScreenInput Controller;
	public GameObject WeaponManager;
	public GameObject AutoMaticFireWindow;
	public GameObject AutoAimHint;
	public GameObject CloseTarget;
	public GameObject AimFIreWindow;
	public GameObject ChangeWeaponWindow;
	/// <summary>
	/// Counts reports with index 1; the change-weapon window opens only when it reaches exactly 2.
	/// </summary>
	private int TargetCount;
	public GameObject AimHint;
	public GameObject AimButton;
	public GameObject FirButton;
	public GameObject FarTarget0;
	public GameObject FarTarget1;
	public GameObject EndingHint;
	public GameObject EndingFader;
	
	// Use this for initialization
	void Start () {
		AutoAimHint.SetActive (false);
		AimHint.SetActive (false);
		FarTarget0.SetActive (false);
		FarTarget1.SetActive (false);
		CloseTarget.SetActive (false);
		EndingFader.SetActive (false);
		
		WeaponManager.SetActive (true);
		AutoMaticFireWindow.SetActive (true);
		AutoMaticFireWindow.GetComponent<Animation> ().Play ("TutorialPopout");
	}
	
	public void OnAutomaticComfirm(){
		Controller.AutoAiming = true;
		AutoMaticFireWindow.SetActive (false);
		AutoAimHint.SetActive (true);
		CloseTarget.SetActive(true);
	}
	
	/// <summary>
	/// Index 0 moves from auto-aim to the aim popup. Each index 1 report is counted, and a restored
	/// target knocked down again reports again, so one target hit twice also reaches 2.
	/// </summary>
	public void OnTargerDown(int Index){
		if (Index == 0) {
			AimFIreWindow.SetActive(true);
			AimFIreWindow.GetComponent<Animation>().Play("TutorialPopout");
			AutoAimHint.SetActive(false);
		} else if (Index == 1) {
			TargetCount ++;
			if (TargetCount == 2){
				AimHint.SetActive(false);
				ChangeWeaponWindow.SetActive(true);
				ChangeWeaponWindow.GetComponent<Animation>().Play("TutorialPopout");
			}
		}
	}
	
	public void OnAimTargetPressed(){
		AimFIreWindow.SetActive (false);
		AimHint.SetActive (true);
		AimButton.SetActive (true);
		FirButton.SetActive (true);
		Controller.Fire = true;
		Controller.Scoping = true;
		// Auto-aim is turned off as manual scoping and firing are turned on.
		Controller.AutoAiming = false;
		FarTarget0.SetActive (true);
		FarTarget1.SetActive (true);
	}
	
	public void OnChangeWeaponPressed(){
		ChangeWeaponWindow.SetActive (false);
		StartCoroutine (EndTraining ());
	}
	
	IEnumerator EndTraining(){
		EndingHint.SetActive (true);
		AimHint.SetActive (false);
		yield return new WaitForSeconds (2);
		WeaponManager.SetActive (false);
		EndingFader.SetActive (true);
		EndingFader.SendMessage ("FadeOut", (object)0.0f);
		EndingFader.SendMessage ("FadeIn", 1.5f);
		// The 1.7 second wait outlasts the 1.5 second fade-in before MainMenu loads.
		yield return new WaitForSeconds(1.7f);
		Application.LoadLevel ("MainMenu");
	}
}
