/*
 * Drives the look-around part of the tutorial as a chain of popup windows, each button handler
 * closing one and opening the next: look-around, sensitivity slider, sensitivity confirm,
 * auto-look, then the sprint step through a StartSprinting message. Each step turns on a flag of
 * the shared TouchScreenInput. NewValue carries the slider value from OnSliderChange to
 * ConfirmWindow.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Rotating : MonoBehaviour {
	public TouchScreenInput InputController;
	public GameObject BlackScreen;
	public GameObject SwapAroundWindow;
	public GameObject PopUpWindow;
	public GameObject SetSensitive;
	public Slider SensetiveSlider;
	public GameObject ComfirmSensitive;
	public GameObject AutoLookAtWindow;
	public GameObject Sprinting;
	public float NewValue = 5f;
	private float LastTouch = -999f;

	// Use this for initialization
	void Start () {
		StartCoroutine (TutorialStart ());
		// A target of -1 leaves the frame rate at the platform default.
		Application.targetFrameRate = -1;
	}

	/// <summary>
	/// Rotation stays locked until LookAroundConfirmed; the first window appears two seconds after
	/// start, one second after the fade-out is sent.
	/// </summary>
	IEnumerator TutorialStart(){
		InputController.Rotate = false;
		yield return new WaitForSeconds (1);
		BlackScreen.SendMessage ("FadeOut", 1.0f);
		yield return new WaitForSeconds (1);
		SwapAroundWindow.SetActive (true);
		SwapAroundWindow.GetComponent<Animation> ().Play ("TutorialPopout");
	}

	public void LookAroundConfirmed(){
		InputController.Rotate = true;
		PopUpWindow.SetActive(false);
		SwapAroundWindow.SetActive(false);
		StartCoroutine (ActiveSensitiveWindow ());
	}

	IEnumerator ActiveSensitiveWindow(){
		yield return new WaitForSeconds(0.1f);
		SetSensitive.SetActive (true);
	}

	/// <summary>
	/// Called as the slider moves; the value is applied to input at once but is only stored in
	/// PlayerPrefs by ConfirmWindow.
	/// </summary>
	public void OnSliderChange(){
	
		NewValue = SensetiveSlider.value;
		InputController.SetSensitiveRealtime(NewValue);
	}

	public void SensitiveOK(){
		SetSensitive.SetActive (false);
		ComfirmSensitive.SetActive (true);
		ComfirmSensitive.GetComponent<Animation> ().Play ("TutorialPopout");
	}

	/// <summary>
	/// IsContinue of 1 saves NewValue under MouseSensityData and opens the auto-look window; any
	/// other value reopens the slider without saving, so the applied value stays live.
	/// </summary>
	public void ConfirmWindow(int IsContinue){
		if (IsContinue == 1){
			ComfirmSensitive.SetActive(false);
			PlayerPrefs.SetFloat("MouseSensityData", NewValue);
			AutoLookAtWindow.SetActive(true);
			AutoLookAtWindow.GetComponent<Animation>().Play("TutorialPopout");
		}
		else{
			SetSensitive.SetActive(true);
			ComfirmSensitive.SetActive(false);
		}
	}

	public void AutoRotatingWindowPressed(){
		InputController.AutoRotate = true;
		AutoLookAtWindow.SetActive (false);
		Sprinting.SetActive (true);
		Sprinting.SendMessage ("StartSprinting");
	}
}
