/*
 * Bounces a Player-tagged collider entering this trigger by zeroing its vertical velocity and
 * adding upward force UpForce times its mass; the sound plays for any collider.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BumpRigid : MonoBehaviour
{
	public AudioClip Bouncing;
	public float UpForce = 20;
	
	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {
			Vector3 Velocity = other.GetComponent<Rigidbody>().velocity;
			Velocity.y = 0;
			other.GetComponent<Rigidbody>().velocity = Velocity;
			other.GetComponent<Rigidbody>().AddForce (0, UpForce * other.GetComponent<Rigidbody>().mass, 0);
		}
	
		GetComponent<AudioSource>().PlayOneShot (Bouncing);
	}
	
	public void Main() {}
}
