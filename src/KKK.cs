using UnityEngine;

/// <summary>
/// Contains only empty Start and Update, so it does nothing when attached.
/// </summary>
public class KKK : MonoBehaviour {

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
}
