/*
 * DamageGetter lowers Blood. At 0 or below it plays TakenDown, waits WaitTIme seconds, refills
 * Blood to 100 and plays GoBack.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PracticeTarget : MonoBehaviour
{
	public GameObject Anim;
	public float TakenDownSpeed = 1;
	public float RestoreSpeed = 1;
	public float WaitTIme;
	public int Blood = 100;
	
	bool DeadLock; //防連擊

	public void Start ()
	{
	}
	
	public void Update (){
	}
	
	public System.Collections.IEnumerator DamageGetter(int damage) {
		Blood -= damage;
		
		// DeadLock keeps hits during the fall from starting another one; they still lower Blood,
		// which is reset to 100 afterwards.
		if (Blood <= 0 && DeadLock == false) {
			DeadLock = true;
			Anim.GetComponent<Animation>()["TakenDown"].speed = TakenDownSpeed;
			Anim.GetComponent<Animation>().Play("TakenDown");
				
			yield return new WaitForSeconds(WaitTIme);
				
			Blood = 100;
			Anim.GetComponent<Animation>()["GoBack"].speed = RestoreSpeed;
			Anim.GetComponent<Animation>().Play("GoBack");
				
			DeadLock = false;
		}
	}
	
	public void Main() {}
}
