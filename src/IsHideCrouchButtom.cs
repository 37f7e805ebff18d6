/*
 * Hides the crouch button and disables touch crouch input at start.
 */
using UnityEngine; 

public class IsHideCrouchButtom : MonoBehaviour {
	public TouchScreenInput InputController;
	public GameObject CrouchButton;
	
	void Start () 
	{
		CrouchButton.SetActive(false);
		InputController.Crouch = false;
	}
	
	
}
