/*
 * Each frame a downward ray of length Distance on layers Lay sets the static Ground flag, which
 * every instance shares; on a hit, GroundMe takes the collider's tag.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GroundedDetecter : MonoBehaviour
{
	static public bool Ground;
	static public string GroundMe;
	public float Distance = 6;
	public RaycastHit ground;
	public LayerMask Lay;

	public void Update ()
	{		
		if (Physics.Raycast (transform.position , -Vector3.up , out ground ,Distance ,Lay)) {
			Ground = true;
			GroundMe = ground.collider.tag;
		} else {
			Ground = false;
		}
	}
	
	public void Main() {}
}
