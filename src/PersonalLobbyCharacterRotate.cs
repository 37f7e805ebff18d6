/*
 * Spins a lobby character about its vertical axis while a touch that began on this object drags,
 * easing it back to its Start rotation after three idle seconds.
 */
using UnityEngine;

public class PersonalLobbyCharacterRotate : MonoBehaviour {
	bool Selected = false;
	public GameObject CameraObj;
	public GameObject TargetObj;
	
	public bool LockX = false;

	public float RotateSpeed = 36;
	float RestoreSpeed = 1;
	
	/// <summary>
	/// Starting far above any real Time.time keeps the restore check negative until the first move.
	/// </summary>
	float LastMoveTime = 999999;
	public bool AutoRestore = true;
	
	public Quaternion OriRot;
	// Use this for initialization
	void Start () {
		if(TargetObj == null) {
			TargetObj = gameObject;
		}
		
		if(CameraObj == null) {
			CameraObj = GameObject.FindGameObjectWithTag("MainCamera");
		}
		
		OriRot = TargetObj.transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Began) {
				Ray ray = CameraObj.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(0).position);
				
				RaycastHit hit;
				if(Physics.Raycast(ray.origin, ray.direction, out hit)) {
					print(hit);
					// Only a tagged hit on this very object selects; a raycast that hits nothing
					// leaves the previous state.
					if(hit.transform.tag == "InventoryObj" && hit.transform.gameObject.GetInstanceID() == gameObject.GetInstanceID()) {
						Selected = true;
					}else {
						Selected = false;
					}
				}
			}
		}else {
			Selected = false;
		}
		
		if(Selected) {
			if(!LockX) {
				// A 10-pixel leftward drag at speed 36 and a 0.02 s frame turns +7.2 degrees.
				TargetObj.transform.Rotate(0, -Input.GetTouch(0).deltaPosition.x*RotateSpeed*Time.deltaTime, 0);
			}
			LastMoveTime = Time.time;
		}
		
		if(Time.time-LastMoveTime > 3 && AutoRestore) {
			TargetObj.transform.rotation = Quaternion.Slerp(TargetObj.transform.rotation, OriRot, RestoreSpeed*Time.deltaTime);
		}
		
		// Keys rotate this object rather than TargetObj, and only A resets the restore timer.
		if(Input.GetKey(KeyCode.A)) {
			transform.Rotate(0, 1.5f*-RotateSpeed*Time.deltaTime, 0);
			LastMoveTime = Time.time;
		}
		
		if(Input.GetKey(KeyCode.D)) {
			transform.Rotate(0, 1.5f*RotateSpeed*Time.deltaTime, 0);
		}
		
		if(Input.GetKey(KeyCode.W)) {
			transform.Rotate(0, 0, 1.5f*RotateSpeed*Time.deltaTime);
		}
	}
}
