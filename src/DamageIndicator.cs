/*
 * Points an indicator from a remembered hit position toward the player and shows it at full color
 * for ShowIndicateTime seconds. It then fades both renderers together and hides itself.
 * GetIndicatedPos starts each cycle, and Update switches the component off again when the cycle
 * ends.
 */
using UnityEngine;

public class DamageIndicator : MonoBehaviour
{
	public UnityEngine.Renderer  IndicatorRendererF;
	public UnityEngine.Renderer IndicatorRendererS;
	private Color newColor;
	private Color OrginColor;
	private float alfa;
	public Transform Target;

	private float IndicateTimeOut;
	private Vector3 TargetVector;


	
	public int fadeSpeed = 1;
	public Transform PlayerTransform;
	public Transform Indicator;
	private bool isDone = true;
	public float ShowIndicateTime = 2;


	// Use this for initialization
	void Start ()
	{
		Indicator.gameObject.SetActive(false);
		OrginColor = IndicatorRendererF.material.color;
		// Disabled until GetIndicatedPos runs, so Update does no work while nothing is shown.
		enabled = false;
		}
	
	// Update is called once per frame
	void Update (){
		if (Time.time < IndicateTimeOut){
		 Indicator.rotation =Quaternion.LookRotation(PlayerTransform.position - TargetVector);}
		else if (isDone == false ){
		 Indicator.rotation =Quaternion.LookRotation(PlayerTransform.position - TargetVector);
		 // Alpha drops by deltaTime/fadeSpeed each frame, and a fadeSpeed of 0 counts as 1; with
		 // fadeSpeed 2, alpha goes from 1 to 0 in about 2 seconds.
		 alfa = IndicatorRendererF.material.color.a - (Time.deltaTime /(fadeSpeed == 0 ? 1 : fadeSpeed)) ;
		newColor = new Color(OrginColor.r,OrginColor.g,OrginColor.b,alfa);
		IndicatorRendererF.material.SetColor("_Color", newColor);
		IndicatorRendererS.material.SetColor("_Color", newColor);
		isDone = alfa <=0 ? true : false;
		}
		else if (Indicator.gameObject.activeInHierarchy){
			Indicator.gameObject.SetActive(false);
			enabled = false;
		}
		

	}
	
	
	public void GetIndicatedPos(Vector3 Pos){
		enabled = true;
		TargetVector = Pos;
		IndicateTimeOut = Time.time + ShowIndicateTime;
		Indicator.gameObject.SetActive(true);
		isDone = false;
		// Resetting both colors restores full alpha, so a hit that arrives mid-fade starts again
		// from opaque.
		IndicatorRendererF.material.SetColor("_Color", OrginColor);
		IndicatorRendererS.material.SetColor("_Color", OrginColor);
		}
	}
