using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Moves one unit per second along local x, whatever the frame rate.
		transform.Translate(1*Time.deltaTime,0,0);
	}
}
