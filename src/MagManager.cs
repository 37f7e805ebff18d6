using UnityEngine;

/// <summary>
/// Switches on the magazine chosen in the inventory (InventoryViewer saves its index under
/// WeaponName + "MagData") and the others off, and gives its MagParameter.
/// </summary>
public class MagManager : MonoBehaviour {

	public string WeaponName;
	public GameObject[] Mags;

	public MagParameter GetMagsetting () {
		int Chosen = PlayerPrefs.GetInt(WeaponName + "MagData", 0);
		for (int i = 0; i < Mags.Length; i++) {
			Mags[i].SetActive(i == Chosen);
		}
		return Chosen < Mags.Length ? Mags[Chosen].GetComponent<MagParameter>() : null;
	}
}
