/*
 * Start and Update have empty bodies, so it runs no logic.
 */
using UnityEngine;

public class HeyHeyHey : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
