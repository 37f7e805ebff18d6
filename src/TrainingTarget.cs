/*
 * A training target that loses Blood in DamageGetter and, once Blood reaches zero, plays a
 * knockdown, reports TargetIndex to ReportObj as OnTargerDown, waits WaitTIme, then resets Blood
 * to 100 and plays the return animation.
 */
using UnityEngine;
using System.Collections;

public class TrainingTarget : MonoBehaviour {
	public GameObject Anim;
	public float WaitTIme;
	/// <summary>
	/// True while the knockdown coroutine runs, so hits in that time lower Blood but neither
	/// restart the knockdown nor report again.
	/// </summary>
	private bool DeadLock;
	public GameObject ReportObj;
	public float TakenDownSpeed = 1.0f;
	public float RestoreSpeed = 1.0f;

	public int Blood = 100;
	public int TargetIndex = -1;

	public void DamageGetter (int damage){
		Blood -= damage;
		if (Blood <= 0 && DeadLock == false){
			StartCoroutine(TakenDowReact());
		}
	}

	IEnumerator TakenDowReact(){
		DeadLock = true;
		Anim.GetComponent<Animation> ()["TakenDown"].speed = TakenDownSpeed;
		Anim.GetComponent<Animation> ().Play ("TakenDown");
		ReportObj.SendMessage ("OnTargerDown", TargetIndex);
		yield return new WaitForSeconds(WaitTIme);
		Blood = 100;
		DeadLock = false;
		Anim.GetComponent<Animation> () ["GoBack"].speed = RestoreSpeed;
		Anim.GetComponent<Animation> ().Play ("GoBack");
	}	
}
