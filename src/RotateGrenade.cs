/*
 * Spins the object about its local x axis at rotationSpeed degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class RotateGrenade : MonoBehaviour {

		public float rotationSpeed = 100;

    public virtual void Update()
    {
		transform.Rotate (Vector3.right * rotationSpeed * Time.deltaTime);
    }

    public virtual void Main()
    {
    }
}
