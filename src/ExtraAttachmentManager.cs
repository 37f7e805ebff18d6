using UnityEngine;

/// <summary>
/// Switches on the extra attachment chosen in the inventory (InventoryViewer saves its index under
/// WeaponName + "ExtraAttachmentData") and the others off, and gives its ExtraAttachmentsParameter.
/// </summary>
public class ExtraAttachmentManager : MonoBehaviour {

	public string WeaponName;
	public GameObject[] ExtraAttachments;

	public ExtraAttachmentsParameter GetExtraAttachmentSetting () {
		int Chosen = PlayerPrefs.GetInt(WeaponName + "ExtraAttachmentData", 0);
		for (int i = 0; i < ExtraAttachments.Length; i++) {
			ExtraAttachments[i].SetActive(i == Chosen);
		}
		return Chosen < ExtraAttachments.Length ? ExtraAttachments[Chosen].GetComponent<ExtraAttachmentsParameter>() : null;
	}
}
