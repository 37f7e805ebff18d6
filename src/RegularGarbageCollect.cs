/*
 * Unloads unused assets once at start, then forces a garbage collection every 30th frame.
 */
using UnityEngine;

public class RegularGarbageCollect : MonoBehaviour {
	void Start () {
		Resources.UnloadUnusedAssets();
	}
	
	void Update () {
		if(Time.frameCount %30 == 0) { 
			System.GC.Collect();
		}
	}
}
