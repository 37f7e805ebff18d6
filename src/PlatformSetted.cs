/*
 * Chooses mouse or touch controls at start. PlatformID, optionally detected from the runtime
 * platform, selects PC or Mobile, which toggle both MouseLook scripts, the TouchScreenInput
 * component, its static flag and the touch button together.
 */
using UnityEngine;

#pragma warning disable 618

public class PlatformSetted : MonoBehaviour {

	public GameObject MouseScript1;
	public GameObject MouseScript2;
	public GameObject MobileControl;
	public GameObject TouchScreenButton;
	public int PlatformID = 1;
	public bool DetectPlatform = false;
	// Use this for initialization
	void Start () 
	{

		if(DetectPlatform)
		{
			// Only the Windows player and editor count as PC; Android and every other platform get
			// 1.
			if(Application.platform == RuntimePlatform.WindowsPlayer  || Application.platform == RuntimePlatform.WindowsEditor)
			{
				PlatformID = 0;
			}
			else if(Application.platform == RuntimePlatform.Android)
			{
				PlatformID = 1;
			}
			else
			{
				PlatformID = 1;
			}
		}
		// Values other than 0 and 1 leave all controls as they were.
		switch(PlatformID)
		{
		case 0:
			PC();
			break;
		case 1:
			Mobile();
			break;

		}
	}
	void PC()
	{
		MouseScript1.GetComponent<MouseLook>().enabled = true;
		MouseScript2.GetComponent<MouseLook>().enabled = true;
		MobileControl.GetComponent<TouchScreenInput>().enabled = false;
		TouchScreenInput.IsUsingMobileInput = false;

		TouchScreenButton.active = false;
	}
	void Mobile()
	{
		MouseScript1.GetComponent<MouseLook>().enabled = false;
		MouseScript2.GetComponent<MouseLook>().enabled = false;
		MobileControl.GetComponent<TouchScreenInput>().enabled = true;
		TouchScreenInput.IsUsingMobileInput = true;

		TouchScreenButton.active = true;
	}
}
