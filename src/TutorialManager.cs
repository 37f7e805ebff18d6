using UnityEngine;

/// <summary>
/// Holds a reference to the fader and has no behaviour of its own.
/// </summary>
public class TutorialManager : MonoBehaviour {
	public GameObject Fader;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
