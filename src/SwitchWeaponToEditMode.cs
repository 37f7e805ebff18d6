using UnityEngine;

/// <summary>
/// Switches the weapon on show in the inventory between show mode (0) and edit mode (1): edit mode
/// shows EditModeObjs (the attachment hotspots) and hides ShowModeObjs.
/// </summary>
public class SwitchWeaponToEditMode : MonoBehaviour {

	public GameObject[] EditModeObjs = new GameObject[0];
	public GameObject[] ShowModeObjs = new GameObject[0];

	public void EditModeSwitch (int IsEditMode) {
		foreach (GameObject Obj in EditModeObjs) {
			Obj.SetActive(IsEditMode == 1);
		}
		foreach (GameObject Obj in ShowModeObjs) {
			Obj.SetActive(IsEditMode != 1);
		}
	}
}
