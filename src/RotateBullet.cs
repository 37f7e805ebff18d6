/*
 * Once at start, turns the object to a random heading about its y axis.
 */
using UnityEngine;

[System.Serializable]
public class RotateBullet : MonoBehaviour {

    public virtual void Start()
    {
		transform.Rotate(new Vector3(0,Random.Range(-180f,180f),0));
    }

    public virtual void Main()
    {
    }
}
