/*
 * Stops every listed particle emitter after time seconds, then destroys this object maxTime
 * seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DestroyRubble : MonoBehaviour{
	public float maxTime;
	public ParticleEmitter[] particleEmitters;
	public float time;

	public DestroyRubble(){
		maxTime = 3;
	}

    public virtual IEnumerator Start()
    {
		yield return new WaitForSeconds(time);
		for (int i= 0; i< particleEmitters.Length; i++)
		{
			particleEmitters[i].emit = false;
		}
		// Emission is off, but particles already emitted stay visible until the object is
		// destroyed.
		yield return new WaitForSeconds(maxTime);
		Destroy(gameObject);
  	}

    public virtual void Main()
    {
    }
}
