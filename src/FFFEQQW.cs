using UnityEngine;
using System.Collections;

public class FFFEQQW : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
        // Runs the delayed print as a coroutine, so the print below always appears first, about
        // three seconds before the other.
        StartCoroutine(PrintAfterDelay());
        print("FFFFFFF");
    }

    IEnumerator PrintAfterDelay()
    {
        yield return new WaitForSeconds(3.0f);
        print("HAHAHA");
    }
	// Update is called once per frame
	void Update () {
	}
}
