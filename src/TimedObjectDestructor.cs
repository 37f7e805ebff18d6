/*
 * Destroys its object timeOut seconds after Awake, optionally detaching its children first so they
 * are not destroyed with it.
 */
using UnityEngine;

[System.Serializable]
public class TimedObjectDestructor : MonoBehaviour {
	public float timeOut;
	public bool detachChildren;

 	public TimedObjectDestructor() {
		timeOut = 1.0f;

 	}

    public virtual void Awake()
    {
		// timeOut is read here, so changing it after Awake does not move the scheduled
		// destruction.
		Invoke ("DestroyNow", timeOut);
    }

    public virtual void DestroyNow()
    {
		if(detachChildren) {
			transform.DetachChildren();
		}
		DestroyObject(gameObject);

    }

    public virtual void Main()
    {
    }
}
