using UnityEngine;

/// <summary>
/// Must sit on an object with a Camera, which turns the mouse position into a ray.
/// </summary>
[System.Serializable]
public class ExplosionAtPoint : MonoBehaviour {

		public Transform explosionPrefab;
		public float rate;     // Time interval between explosions    
		public float nextCopy; 

		public ExplosionAtPoint()
		{
		}

		/// <summary>
		/// Update is called every frame, if the MonoBehaviour is enabled.
		/// </summary>
		public virtual void Update() {
		
				// Did we press the left mouse button, no sooner than rate seconds after the last copy?
				if (Input.GetKeyDown ("mouse 0") && Time.time >= nextCopy) {
						nextCopy = Time.time + rate;
						// Find out where we clicked
						Ray ray = GetComponent<Camera>().ScreenPointToRay (Input.mousePosition);
						RaycastHit hit;
						// Clicks that hit no collider spawn nothing; the copy is world-aligned.
						if (Physics.Raycast (ray,out hit)) {
								// Translate the surface normal to a rotation
								Quaternion rotation = Quaternion.FromToRotation (Vector3.up, hit.normal);
				
								// Create an explosion there.
								Instantiate (explosionPrefab, hit.point, Quaternion.identity);
						}
				}
				
		}

    public virtual void Main()
    {
    }
}
