/*
 * Hides its own GameObject at start when the game is in offline status.
 */
using UnityEngine;

public class ExitWarnningText_Detect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    if (OfflineManager.IsOfflineStatus == true)
        {
            this.gameObject.SetActive(false);
        }
	}
}
