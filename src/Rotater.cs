/*
 * Spins the object each frame by RotateVector times rotationSpeed, per second of frame time; for
 * example, (0,1,0) at 100 turns 100 degrees per second about y.
 */
using UnityEngine;

[System.Serializable]
public class Rotater : MonoBehaviour {

		public float rotationSpeed = 100;
		public Vector3 RotateVector;

    public virtual void Update()
    {
		transform.Rotate (RotateVector * rotationSpeed * Time.deltaTime);
    }

    public virtual void Main()
    {
    }
}
