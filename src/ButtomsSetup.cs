/*
 * Sizes and places one on-screen GUITexture button, saving and restoring its inset through
 * PlayerPrefs keys built from ValuaName. Awake loads the saved inset or a screen-scaled default
 * and then disables the component. Update therefore runs only while
 * MobileInputCustomize.SetButtomSetted enables it, applying pinch zoom from that class's static
 * ZoomValue.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ButtomsSetup : MonoBehaviour
{
	public Vector3 OrinSize;
	public bool Pointed;
	public string ValuaName;
	public GameObject DirectObject;
	
	public Rect DefaultValue;
	
	public void Awake () //初始化
	{
		float BaseWidth = 1280.0f;
		// The default rect is authored for a 1280-wide screen; at 640 wide every value is halved.
		float ChangeRate = Screen.width / BaseWidth;	
		
		DefaultValue.width *= ChangeRate;
		DefaultValue.height *= ChangeRate;
		DefaultValue.x *= ChangeRate;
		DefaultValue.y *= ChangeRate;
				
		if (PlayerPrefs.HasKey (ValuaName+"NewX")) {
			OrinSize.x = PlayerPrefs.GetFloat (ValuaName+"NewX");
			OrinSize.y = PlayerPrefs.GetFloat (ValuaName+"NewY");
			
			Rect Inset = gameObject.GetComponent<GUITexture>().pixelInset;
			Inset.width = OrinSize.x;
			Inset.height = OrinSize.y;
			Inset.x = PlayerPrefs.GetFloat (ValuaName+"NewPX");
			Inset.y = PlayerPrefs.GetFloat (ValuaName+"NewPY");
			gameObject.GetComponent<GUITexture>().pixelInset = Inset;
		} else {
			gameObject.GetComponent<GUITexture>().pixelInset = DefaultValue;
		}
		
		ButtomsSetup Init = (ButtomsSetup)gameObject.GetComponent (typeof(ButtomsSetup));
		// Disabled until the editing screen turns it on, so Update does not react to zoom during
		// play.
		Init.enabled = false;
	}
		
	public void Update ()
	{
		if (MobileInputCustomize.ZoomValue != 0) {
			if (Pointed == true || MobileInputCustomize.PublicZoom == true) {
				// The size is OrinSize plus the gesture's offset, with a minimum checked on width
				// only: OrinSize.x 80 and ZoomValue -70 gives 10 and is refused.
				if ((OrinSize.x + MobileInputCustomize.ZoomValue) > 15) {
					Rect Inset = gameObject.GetComponent<GUITexture>().pixelInset;
					Inset.width = OrinSize.x + MobileInputCustomize.ZoomValue; //图片大小
					Inset.height = OrinSize.y + MobileInputCustomize.ZoomValue;
					gameObject.GetComponent<GUITexture>().pixelInset = Inset;
				}
				// Returning keeps OrinSize at its pre-gesture size, so the zoom is measured from
				// it and not compounded each frame.
				return;
			}
		}
		// Without a gesture, OrinSize follows the current size, so the next pinch starts from
		// where the last one ended.
		OrinSize.x = gameObject.GetComponent<GUITexture>().pixelInset.width;
		OrinSize.y = gameObject.GetComponent<GUITexture>().pixelInset.height;
	}
	
	public void SaveValua ()
	{
		PlayerPrefs.SetFloat (ValuaName+"NewX", gameObject.GetComponent<GUITexture>().pixelInset.width);
		PlayerPrefs.SetFloat (ValuaName+"NewY", gameObject.GetComponent<GUITexture>().pixelInset.height);
		PlayerPrefs.SetFloat (ValuaName+"NewPX", gameObject.GetComponent<GUITexture>().pixelInset.x);
		PlayerPrefs.SetFloat (ValuaName+"NewPY", gameObject.GetComponent<GUITexture>().pixelInset.y);
		
		// A linked DirectObject receives the same inset, so both stay in step after saving.
		if (DirectObject != null) {	
			Rect DirectInset = DirectObject.GetComponent<GUITexture>().pixelInset;
			DirectInset.width = gameObject.GetComponent<GUITexture>().pixelInset.width;
			DirectInset.height = gameObject.GetComponent<GUITexture>().pixelInset.height;
			DirectInset.x = gameObject.GetComponent<GUITexture>().pixelInset.x;
			DirectInset.y = gameObject.GetComponent<GUITexture>().pixelInset.y;
			DirectObject.GetComponent<GUITexture>().pixelInset = DirectInset;
		}
	}
	
	public void Reset ()
	{
		// Resets to the scaled default from Awake; it writes nothing to PlayerPrefs.
		gameObject.GetComponent<GUITexture>().pixelInset = DefaultValue;
	}
	
	public void Main() {}
}
