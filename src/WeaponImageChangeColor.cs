using UnityEngine;
using System.Collections;

/// <summary>
/// Turns the weapon-switch icon (a GUITexture) red for RedTime seconds when the weapon is switched.
/// </summary>
public class WeaponImageChangeColor : MonoBehaviour {

	public Color RedColor = new Color(1f, 0f, 0f, 0.5f);
	public float RedTime = 0.3f;
	Color OrinColor;

	void Awake () {
		OrinColor = GetComponent<GUITexture>().color;
	}

	public void TempBeRed () {
		StopAllCoroutines();
		StartCoroutine(BeRed());
	}

	IEnumerator BeRed () {
		GetComponent<GUITexture>().color = RedColor;
		yield return new WaitForSeconds(RedTime);
		GetComponent<GUITexture>().color = OrinColor;
	}
}
