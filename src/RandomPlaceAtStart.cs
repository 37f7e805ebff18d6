/*
 * Moves the player to a randomly picked RebornPoint-tagged object at startup.
 */
using UnityEngine;

public class RandomPlaceAtStart : MonoBehaviour {
	public GameObject LocalPLayerObject;
	public GameObject[] SpawnPoint;
		
	void Start () {
		if(LocalPLayerObject == null) {
			LocalPLayerObject = GameObject.FindGameObjectWithTag("Player");
		}
		SpawnPoint = GameObject.FindGameObjectsWithTag("RebornPoint");
		
		// The int upper bound is exclusive, so each index is in range.
		int RDspawn = Random.Range(0, SpawnPoint.Length);
		LocalPLayerObject.transform.position = SpawnPoint[RDspawn].transform.position;
	}
}
