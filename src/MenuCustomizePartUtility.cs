/*
 * Handles the two exits from a customization menu: back returns to the menu and holo earth, and
 * the other path opens the inventory. Both paths hide this object and the lobby character.
 */
using UnityEngine;

public class MenuCustomizePartUtility : MonoBehaviour {
	public GameObject MenuObj;
	public GameObject HoloEarth;
	public GameObject PersonalLobbyCharacter;
	public GameObject DefaultCameraLocController;
	public GameObject Inventory;
	public GameObject Inventory3D;
	// Use this for initialization
	void Start () {
	
	}
	
	public void OnBackButtonPressed(){
		MenuObj.SetActive (true);		
		// Resets the shared static camera status to 0 on the way back to the menu.
		SmoothCameraTransform.status = 0;
		HoloEarth.SetActive (true);
		PersonalLobbyCharacter.SetActive (false);
		gameObject.SetActive (false);
		ToolBar_Back.ToolBarObj.SetActive (false);
	}
	
	public void GoToInventory(){
		// The static index is reset to 0 before ActivatedInventory runs, so the viewer starts from
		// the first weapon.
		InventoryViewer.CurrentWeaponIndex = 0;
		PersonalLobbyCharacter.SetActive (false);
		gameObject.SetActive (false);
		DefaultCameraLocController.SetActive (false);
		
		Inventory.SetActive (true);
		Inventory3D.SetActive (true);
		Inventory.GetComponent<InventoryViewer> ().ActivatedInventory (true);
		ToolBar_Back.ObjWithBackFun = Inventory;
	}
}
