/*
 * Flash emits one burst from Parti and then waits 0.05 seconds; Reset switches this object's light
 * off.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Gun_Flash_Silence : MonoBehaviour
{
	public ParticleEmitter Parti;
	

	public System.Collections.IEnumerator Flash ()
	{
		Parti.Emit();
		yield return new WaitForSeconds(0.05f);
	}
	
	public void Reset ()
	{
		GetComponent<Light>().enabled = false;
	}
	
	public void Main() {}
}
