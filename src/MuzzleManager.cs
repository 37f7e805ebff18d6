using UnityEngine;

/// <summary>
/// Switches on the muzzle chosen in the inventory (InventoryViewer saves its index under
/// WeaponName + "MuzzleData") and the others off, and gives its MuzzleParameter.
/// </summary>
public class MuzzleManager : MonoBehaviour {

	public string WeaponName;
	public GameObject[] Muzzles;

	public MuzzleParameter GetMuzzleSetting () {
		int Chosen = PlayerPrefs.GetInt(WeaponName + "MuzzleData", 0);
		for (int i = 0; i < Muzzles.Length; i++) {
			Muzzles[i].SetActive(i == Chosen);
		}
		return Chosen < Muzzles.Length ? Muzzles[Chosen].GetComponent<MuzzleParameter>() : null;
	}
}
