using UnityEngine;

[System.Serializable]
public class bulletdestroyd : MonoBehaviour {

	private int bulletrotate;//var for target angle
	private int bulletrotate2;//var for target angle
	private int bulletrotate3;//var for target angle
	public int rotatespeed;//target speed
	public Quaternion Rotation;//current rotation
	
	// Use this for initialization
    public virtual void Start()
    {
		// Integer Range excludes 66, so each raw value is -66 to 65 before scaling by rotatespeed.
		Rotation.y=Random.Range(-66,66)*rotatespeed;//set random rotation
		Rotation.z=Random.Range(-66,66)*rotatespeed;//set random rotation
		Rotation.x=Random.Range(-66,66)*rotatespeed;//set random rotation
		gameObject.transform.rotation=Quaternion.Euler(Rotation.x, Rotation.y, Rotation.z);//rotate case
    }

    public virtual void Main()
    {
    }
}
