/*
 * PlayOne moves this object to the given point and rotation, emits once from every emitter in
 * AllPar and plays Sound once.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ParticleScript : MonoBehaviour
{
	public ParticleEmitter[] AllPar;
	public AudioClip Sound;
	
	public void Start (){
	}
	
	public void PlayOne(Vector3 Point, Quaternion Rot) {
		transform.position = Point;
		transform.rotation = Rot;
		
		foreach (ParticleEmitter Par in AllPar){
			Par.Emit();
		}
		
		GetComponent<AudioSource>().PlayOneShot(Sound);
	}
	
	public void Main() {}
}
