using UnityEngine;

public class PreventSCreenOff : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{
		// Set in Awake, so it applies before any Start runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
