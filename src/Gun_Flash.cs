/*
 * Flash shows a random Flasher texture on this renderer at a random roll angle for 0.05 seconds,
 * then hides it; Reset turns off the light and renderer.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Gun_Flash : MonoBehaviour
{
	public Texture[] Flasher; //伸缩快到闪光都算在里面
	int FlareRotate;
	int FlareIndex;
	
	public System.Collections.IEnumerator Flash()
	{
		// Integer Random.Range excludes its maximum, so the roll is 1 to 359 degrees and the index
		// runs from 0 to Length-1.
		FlareRotate = UnityEngine.Random.Range(1,360);
		FlareIndex = UnityEngine.Random.Range(0,Flasher.Length);
	
		GetComponent<Renderer>().material.mainTexture = Flasher[FlareIndex];
	
		Quaternion FlareRotation = transform.rotation;
		Vector3 FlareAngles = FlareRotation.eulerAngles;
		FlareAngles.z = FlareRotate;
		// Only the roll changes; the edited angles go back through the quaternion copy before
		// being assigned.
		FlareRotation.eulerAngles = FlareAngles;
		transform.rotation = FlareRotation;
		
		GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(0.05f);
		GetComponent<Renderer>().enabled = false;
	}
	
	public void Reset()
	{
		GetComponent<Light>().enabled = false;
		GetComponent<Renderer>().enabled = false;
	}
	
	public void Main() {}
}
