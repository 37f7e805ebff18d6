using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slot of the inventory's attachment picker: shows the part's picture, and TextToChange shows
/// the level that unlocks it (InventoryViewer fills both).
/// </summary>
public class AttachmentSelectButtonLoad : MonoBehaviour {

	public Image AttachmentImage;//the slot's own Image when empty
	public Text TextToChange;

	public void LoadAttachmentPart (Sprite NewImage) {
		if (AttachmentImage == null) {
			AttachmentImage = GetComponent<Image>();
		}
		AttachmentImage.sprite = NewImage;
	}
}
