/*
 * Throws grenades from this object's position and facing. ThrowGrenade plays the sound and the
 * animation, and the grenade itself is created after GrenadeWaitTime. Online, creation is
 * requested through InGameController; offline, the prefab is spawned here.
 */
using UnityEngine;
using System.Collections;

public class GrenadeOut : MonoBehaviour
{
	public AudioClip throws;
	public AudioClip Empty;
	public GameObject NetworkManager ;
	bool IsEmpty=false;
	public GameObject AnimObj;
	public GameObject GrenadePrefab; // drag the grenade prefab here
	public float power = 1000;
	public int grenadecount = 3;
	public bool IsUsingNetwok=true;
	public float Waitime = 30.0f;
	public float GrenadeWaitTime=1f;
	void Start(){
		NetworkManager = GameObject.FindGameObjectWithTag("NetWorkManager");

		if(NetworkManager==null){
			IsUsingNetwok=false;
		}
		else{
			IsUsingNetwok=true;
		}
	}
	public void ThrowGrenade ()
	{
		// Nothing happens at a count of zero, and the count is not lowered here.
		if (grenadecount > 0) {
			GetComponent<AudioSource>().PlayOneShot (throws);
			AnimObj.GetComponent<Animation>().Play("ThrowGrenade");

			if(IsUsingNetwok){
				NetworkManager.GetComponent<InGameController>().SendRemoteCharAnimation(0);
			}
			StartCoroutine(WaitForGrenade());
		}
	}
	
	IEnumerator WaitForGrenade(){
		yield return new WaitForSeconds(GrenadeWaitTime);
		if(IsUsingNetwok){
			// The velocity sent with the request is forward times power, the same one the offline
			// path gives the spawned grenade.
			NetworkManager.GetComponent<InGameController>().SendObjectCreated(transform.position,transform.rotation,1,transform.forward * power,-1,InGameController.MyIndexStatic,0,false,0,-1);
		}
		else{
			GameObject OutedGrenade = Instantiate (GrenadePrefab, transform.position, transform.rotation) as GameObject;
			OutedGrenade.GetComponent<Rigidbody>().velocity = transform.forward * power;
			// Tagging the grenade with the local index makes GrenadeExplosion treat this client as
			// the owner that applies damage.
			OutedGrenade.SendMessage("SetID", InGameController.MyIndexStatic);
		} 
	}
}
