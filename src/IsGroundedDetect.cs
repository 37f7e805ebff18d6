/*
 * Each frame casts a ray down up to Distance against Lay, setting the statics Ground and GroundMe.
 * A miss clears Ground but keeps the last tag in GroundMe.
 */
using UnityEngine;

public class IsGroundedDetect : MonoBehaviour {

	public static bool Ground;
	public static string GroundMe;
	private RaycastHit ground;
	public LayerMask Lay;
	public float Distance=1.8f;

	void Update ()
    {
        if (Physics.Raycast(transform.position, -Vector3.up, out ground, Distance, Lay))
        {
            Ground = true;
            GroundMe = ground.collider.tag;
        }

        else
        {
            Ground = false;
        }


    }

	
}
