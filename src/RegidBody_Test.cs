/*
 * Pressing X makes the body non-kinematic and launches it at Dir times Power, so (0,1,0) moves 20
 * units/s upward.
 */
using UnityEngine;

public class RegidBody_Test : MonoBehaviour {
	public Vector3 Dir;
	public float Power = 20;

	void Launch () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.X)) {
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<Rigidbody>().velocity = Dir*Power;
		}
	}
}
