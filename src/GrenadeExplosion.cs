/*
 * Runs a grenade's whole lifetime as one coroutine. After DelayTime it damages the masked
 * colliders in range, then pushes nearby rigidbodies, spawns the explosion effect, flashes the
 * light, plays the sound and destroys itself. Damage is applied only on the client whose index
 * equals the grenade's ID. It goes through InGameController when the networking object exists, and
 * straight to the hit components otherwise. ID comes from SetID or SignOwner.
 */
using UnityEngine;
using System.Collections;

public class GrenadeExplosion : MonoBehaviour
{
	public int ID;
	public AudioClip Sound;
	public LayerMask Mask ;
	// middle of blast
	public Light PointLight ;

	public float explosionRadius = 5.0f;
	public float explosionPower = 10.0f;
	public AudioClip HitSound ;
	public GameObject Explosion;
	public float explosionDamage = 100.0f;
	public float explosionTimeout = 0.2f;
	public float DelayTime =5f;
	bool IsUsingNetwork=true;
	InGameController NetController;
	
	void Start(){
		// The coroutine starts before NetController is found, but it yields before first using it,
		// so Start completes the lookup in time.
		StartCoroutine(StartExplode());
		GameObject NetworkManager=GameObject.FindGameObjectWithTag("NetWorkManager");
		if(NetworkManager==null){
			IsUsingNetwork=false;
		}
		else{
			IsUsingNetwork=true;
			NetController=NetworkManager.GetComponent<InGameController>();
		}

	}
	
	IEnumerator StartExplode(){

		gameObject.GetComponent<Rigidbody>().collisionDetectionMode=CollisionDetectionMode.Continuous;
			float NetWorkDelayTime=0.07f;

			yield return new WaitForSeconds (DelayTime);
			Vector3 explosionPosition = transform.position;
			Collider[] colliders = Physics.OverlapSphere (explosionPosition, explosionRadius,Mask.value);
			foreach (Collider hit in colliders) {
				
				Vector3 closestPoint = hit.ClosestPointOnBounds (explosionPosition);
				float distance = Vector3.Distance (closestPoint, explosionPosition);
				
				// Damage falls off linearly with distance to the nearest bounds point. With radius
				// 5, damage 100 and distance 2 it is (1 - 0.4) * 100 = 60; at or beyond the radius
				// it is 0.
				int hitPoints = (int) ((1f - Mathf.Clamp01 (distance / explosionRadius)) * explosionDamage);
				
				
				if (InGameController.MyIndexStatic == ID) {
					// Online the damage goes through InGameController (a remote body's PlayerID, or the
					// thrower himself: the local player is tagged "Player"); offline to the bot or to him.
					if (hit.tag == "BotDetected" ) {
						if(IsUsingNetwork){
							NetController.HaveNewDamageSend(ID, hit.GetComponentInParent<CharacterPrefabInterface>().PlayerID, hitPoints, 0);
						}
						else{
							hit.GetComponentInParent<BOTINterface>().Damaged(hitPoints);
						}
                        print("One Guy Hitted by grenadea at " + distance + " meter");
					}
					
					if (hit.tag == "Player") {
						if(IsUsingNetwork){
							NetController.HaveNewDamageSend(ID, ID, hitPoints, 0);
						}
						else{
							hit.GetComponentInParent<Health>().MinusHealth(hitPoints, explosionPosition);
						}
					}
				}
			}
			if (NetWorkDelayTime >= 0) {

				// NetWorkDelayTime starts at 0.07, so this branch always runs and gives 0.07 *
				// 0.02 + 0.015 = 0.0164 seconds before the force pass.
				NetWorkDelayTime = NetWorkDelayTime * 0.02f + 0.015f;

			} else {
				NetWorkDelayTime=0.03f;

			}
			yield return new WaitForSeconds (NetWorkDelayTime);
			// This second query passes no mask, so the push reaches any collider with a Rigidbody,
			// not only the damaged ones.
			colliders = Physics.OverlapSphere (explosionPosition, explosionRadius);
			
			foreach (Collider hit in colliders) {
				if (hit.GetComponent<Rigidbody>()) {
					hit.GetComponent<Rigidbody>().AddExplosionForce (explosionPower, explosionPosition, explosionRadius, 3.0f);

				}
			}
			Instantiate (Explosion, transform.position, Quaternion.identity);
			if (GraphicsQuality.GraphicsQualityIndex > 1) {
				PointLight.enabled = true;
			}

			yield return new WaitForSeconds (0.06f);
			if (GraphicsQuality.GraphicsQualityIndex > 1) {
				PointLight.enabled = false;
			}

			// The renderer is hidden and the sound started before the 2.5 second wait, so the clip
			// can play out before the object is destroyed.
			gameObject.GetComponent<Renderer>().enabled = false;
			GetComponent<AudioSource>().PlayOneShot (Sound);
			yield return new WaitForSeconds (2.5f);
			Destroy (gameObject);
			
			
			
	}
	
	void OnCollisionEnter(){
		GetComponent<AudioSource>().PlayOneShot (HitSound);
	}
	void SetID(int MyID){
		ID = MyID;
	}//Getting From grenade thrower;
	void SignOwner(int MyID){
		ID = MyID;
	}
}
