/*
 * Returns the object to a reset point, optionally at start and whenever a check every three
 * seconds finds it below y = -100.
 */
using UnityEngine;

[System.Serializable]
public class Reset : MonoBehaviour {
	public bool ResetAtFirsted;
	public Transform ResetPoint;

    public virtual void Start()
    {
		// With no point assigned, it falls back to the object tagged ResetPoint.
		if(ResetPoint==null)
		ResetPoint=GameObject.FindGameObjectWithTag("ResetPoint").transform;
		if(ResetAtFirsted)
		transform.position=ResetPoint.position;
    }

    public virtual void Check()
    {
		if(transform.position.y < -100){
			transform.position=ResetPoint.position;
			CharacterController CC = GetComponent(typeof(CharacterController)) as CharacterController;
			CC.SimpleMove (Vector3.zero);
		}
    }

    public virtual void Awake()
    {
		InvokeRepeating("Check",3,3);
    }
}
