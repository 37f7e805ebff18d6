using UnityEngine;

/// <summary>
/// The dynamic crosshair: four lines around the screen centre, eased toward targetSpread, which
/// WeaponManager sets each frame from the gun's accuracy and the distance in front. It sits on
/// WeaponManager.AimCross, so it hides with it.
/// </summary>
public class CrosshairController : MonoBehaviour {

	public float targetSpread;
	public float spread;
	public float MinSpread = 8;
	public float MaxSpread = 120;
	public float SpreadSpeed = 10;
	public Texture Line;
	public float LineLength = 14;
	public float LineWidth = 3;

	void Update () {
		spread = Mathf.Lerp(spread, Mathf.Clamp(targetSpread, MinSpread, MaxSpread), SpreadSpeed * Time.deltaTime);
	}

	void OnGUI () {
		GUIUtility.ScaleAroundPivot(new Vector2(Screen.width / 1280f, Screen.height / 720f), Vector2.zero);
		GUI.DrawTexture(new Rect(640 - LineWidth / 2, 360 - spread - LineLength, LineWidth, LineLength), Line);
		GUI.DrawTexture(new Rect(640 - LineWidth / 2, 360 + spread, LineWidth, LineLength), Line);
		GUI.DrawTexture(new Rect(640 - spread - LineLength, 360 - LineWidth / 2, LineLength, LineWidth), Line);
		GUI.DrawTexture(new Rect(640 + spread, 360 - LineWidth / 2, LineLength, LineWidth), Line);
	}
}
