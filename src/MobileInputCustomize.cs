/*
 * Lets the player rearrange on-screen GUITexture buttons. One finger drags a button. A two-finger
 * pinch resizes the button under the fingers' midpoint, or sets PublicZoom when none is there. The
 * pinch size is published in static ZoomValue for ButtomsSetup.Update to apply. Save && Quit sends
 * SaveValua to every button; escape quits without saving. QuitSetting disables the ButtomsSetup
 * components and swaps which objects are active.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MobileInputCustomize : MonoBehaviour
{
	float baseW = 1280;
	float baseH = 800;
	
	private Vector2 scale;
	
	public GUITexture[] Buttoms;
	public GUITexture MovingButtom;
	public GUITexture ScalingButtom;
	public Vector3 SavedScale;
	public Touch[] TouchPos;
	
	public float ZoomMax;
	
	static public float ZoomValue;
	static public bool PublicZoom;
	
	public float ZoomValueDebug;
	public float ScaleRate = 0.01f;
	public float StartDistance;
	
	bool MoveButtomBool;
	public float MoveSpeed;
	bool ScaledButomBool;
	public GUISkin CustomGUISkin;
	public GameObject MenuObj;
	
	private Vector2 ButtomOrinPos;
	private Vector2 TouchOrinPos;
	
	public void Start ()
	{
		// OnGUI coordinates are authored for 1280x800; a 1920x1200 screen gives a scale of 1.5 on
		// both axes.
		scale = new Vector2 ((Screen.width / baseW), (Screen.height / baseH));
	}
	
	public void SetButtomSetted (bool Status)
	{
		for (int i = 0 ; i < Buttoms.Length ; i++) {
			if (Buttoms [i].GetComponent(typeof(ButtomsSetup)) != null) {
				ButtomsSetup Init = (ButtomsSetup)Buttoms [i].GetComponent (typeof(ButtomsSetup));
				Init.enabled = Status;
			} 
		}
	}
	
	public void OnGUI ()
	{
		GUIUtility.ScaleAroundPivot(scale,Vector2.zero);
		GUI.skin = CustomGUISkin;
		
		if (GUI.Button (new Rect (60, 30, 300, 100),"Save && Quit")) {
			for (int i = 0 ; i < Buttoms.Length ; i++) {
				if (Buttoms [i] != null) {
					Buttoms [i].SendMessage ("SaveValua" , SendMessageOptions.DontRequireReceiver);
			    }
			}
			// QuitSetting skips the wait when time is paused, since WaitForSeconds runs on scaled
			// time.
			StartCoroutine (QuitSetting (0.5f));
		}
		
		if (GUI.Button (new Rect (380, 30, 300, 100),"Reset")) {
			for (int i = 0 ; i < Buttoms.Length ; i++ ) {
				Buttoms [i].SendMessage ("Reset");
			}
		}
	}
	
	public IEnumerator QuitSetting(float WaitTime)
	{
		if (Time.timeScale != 0) {
			yield return new WaitForSeconds (WaitTime);
		}
		SetButtomSetted (false);
		// Environment 0 brings back TouchButtom; 1 keeps it hidden and shows Other2DUI; any other
		// value only disables the ButtomsSetup components.
		if (EditingEnviroment == 0) {
			MenuObj.SetActive (true);
			
			gameObject.SetActive (false);
			TouchButtom.SetActive (true);
		} else if (EditingEnviroment == 1) {
			MenuObj.SetActive (true);
			
			gameObject.SetActive (false);
			TouchButtom.SetActive (false);
			
			Other2DUI.SetActive (true);
		}
		
	}
	
	public bool Reseted;
	
	public GameObject TouchButtom;
	public int EditingEnviroment;
	
	public GameObject Other2DUI;
	
	public void Update ()
	{
		if (Input.GetKeyUp ("escape")) {
			StartCoroutine (QuitSetting (0));
		}
		
		ZoomValueDebug = ZoomValue;
		// Dragging resumes only after every finger lifts, so the finger left over from a pinch
		// does not move a button.
		if (Input.touchCount == 0) {
			Reseted = true;
		}
		
		if (Input.touchCount == 1 && Reseted == true) {
			Touch Me = Input.GetTouch (0);
			if (Me.phase == TouchPhase.Began) {
				// The first button hit is kept; each miss before it clears the selection.
				for (int i = 0 ; i < Buttoms.Length ; i++) {
					if (Buttoms [i].HitTest (Me.position)) {
						MovingButtom = Buttoms [i];
						MoveButtomBool = true;
						TouchOrinPos = Me.position;
						ButtomOrinPos.x = MovingButtom.pixelInset.x;
						ButtomOrinPos.y = MovingButtom.pixelInset.y;
						break;
					} else {
						MoveButtomBool = false;
						MovingButtom = null;
					}
				}
			}
			if (MoveButtomBool == true) {
				Rect MovedInset = MovingButtom.pixelInset;
				// The button follows the finger's offset: a touch begun at (100,100) on a button
				// at (50,40), now at (130,90), puts the button at (80,30).
				MovedInset.x = ButtomOrinPos.x + (Me.position.x - TouchOrinPos.x);
				MovedInset.y = ButtomOrinPos.y + (Me.position.y - TouchOrinPos.y);
				MovingButtom.pixelInset = MovedInset;
			}
		}
		if (Input.touchCount >= 2) {
			Reseted = false;
			Vector2 Hand1;
			Vector2 Hand2;
			Hand1 = Input.GetTouch (0).position;
			Hand2 = Input.GetTouch (1).position;
			if (Input.GetTouch (1).phase == TouchPhase.Began) {
				// The distance is recorded when the second finger lands and is the zero point of
				// the pinch.
				StartDistance = Vector2.Distance (Input.GetTouch (1).position, Input.GetTouch (0).position);
				for (int i = 0 ; i < Buttoms.Length ; i++) {
					Vector2 MidPoint = (((Hand1 + Hand2) / 2));
					
					if (Buttoms [i].HitTest (MidPoint)) {
						ScalingButtom = Buttoms [i];
						ScalingButtom.GetComponent<ButtomsSetup>().Pointed = true;
						ScaledButomBool = true;
						break;
					} else {
						Buttoms [i].GetComponent<ButtomsSetup>().Pointed = false;
						ScaledButomBool = false;
					}
				}
			}
			// A pinch off every button sets PublicZoom, which makes each enabled ButtomsSetup
			// zoom.
			if (ScaledButomBool == true) {
				PublicZoom = false;
				ScalingButtom.GetComponent<ButtomsSetup>().Pointed = true;
			} else {
				PublicZoom = true;
			}
			// A start of 200 pixels, now 300, at ScaleRate 0.01 gives a ZoomValue of 1.
			ZoomValue = (Vector2.Distance (Hand1, Hand2) - StartDistance) * ScaleRate;
		} else {
			// Zero tells ButtomsSetup that no pinch is active, so its sizes become the new base.
			ZoomValue = 0;
		}
	}
	
	static MobileInputCustomize ()
	{
		
	}
	
	public void Main() {
		TouchPos = new Touch[2];
	}
}
