using UnityEngine;

/// <summary>
/// Switches on the sight chosen in the inventory (InventoryViewer saves its index under
/// WeaponName + "SightData") and the others off, and gives its SightsParameter.
/// </summary>
public class SightsManager : MonoBehaviour {

	public string WeaponName;
	public GameObject[] Sights;

	public SightsParameter GetSightSetting () {
		int Chosen = PlayerPrefs.GetInt(WeaponName + "SightData", 0);
		for (int i = 0; i < Sights.Length; i++) {
			Sights[i].SetActive(i == Chosen);
		}
		return Chosen < Sights.Length ? Sights[Chosen].GetComponent<SightsParameter>() : null;
	}
}
