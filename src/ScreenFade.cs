using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the alpha of a black Image toward FinalFloat with SmoothDamp over FadeTime seconds.
/// </summary>
public class ScreenFade : MonoBehaviour {
	public float FinalFloat;
	public float FadeTime;

	private float Smooth;
	private float Velocity;
	public bool AutoFadeIn = true;
	// Use this for initialization
	void Start () {
		if (AutoFadeIn) {
			FadeIn (3);		
		}
	}
	
	public void FadeIn(float Time){
		FadeTime = Time;
		// FadeIn targets alpha 3, which covers the screen.
		FinalFloat = 3f;
	}
	
	public void FadeOut(float Time){
		FadeTime = Time;
		// FadeOut targets alpha 0, which clears the screen.
		FinalFloat = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Below 0.05 the Image is disabled so a nearly clear fader draws nothing.
		if (gameObject.GetComponent<Image> ().color.a < 0.05f) {
			gameObject.GetComponent<Image>().enabled = false;	
		}
		else{
			gameObject.GetComponent<Image>().enabled = true;		
		}
		Smooth = Mathf.SmoothDamp (gameObject.GetComponent<Image> ().color.a, FinalFloat, ref Velocity, FadeTime);
		gameObject.GetComponent<Image> ().color = new Color (0, 0, 0, Smooth);
	}
}
