/*
 * Moves this object to a given point and rotation, calls Emit on each listed particle emitter, and
 * plays one sound.
 */
using UnityEngine;


public class GeneratePar : MonoBehaviour {

	public ParticleEmitter[] AllPar;

	private GameObject NetWorkManager;
	public AudioClip Sound;

	void Start () {
	
	}

	public void PlayOne(Vector3 Point,Quaternion Rot){

		transform.position=Point;
		transform.rotation=Rot;

		foreach(ParticleEmitter Par in AllPar){
			Par.Emit();
		}
		
		GetComponent<AudioSource>().PlayOneShot(Sound);
	}


	

}
