using UnityEngine;
using System.Collections;

[System.Serializable]
public class AndromedaModelSystem : MonoBehaviour {
	
//COMMENT TO SET BOB UP AND DOWN	
	public float floatUpSpeed;
	public float floatDownSpeed;
	public float shakeIntensity;

//COMMENT TO CHANGE ANY MODEL - USE THE SAME FORMAT - NOTE, THE SHADERS MUST BE IN THE SAME ORDER AS PRESENTED IN THE DEMO SCENE
	public GameObject hologramModel;
	
//COMPLETE ROTATE
	public float rotateSpeed;
	
//FLICKER EFFECT	
	private object floatup;
	private float flickerAlpha;
	public float minFlicker;
	public float maxFlicker;
	
//TEXTURE OFFEST	
	public float offsetX;
	public float offsetY;
	public float xSpeed;
	public float ySpeed;
	
	public AndromedaModelSystem()
	{
		floatUpSpeed = .01f;
		floatDownSpeed = .01f;
		shakeIntensity = 0.1f;
		maxFlicker = 1;
		xSpeed = 1;
		ySpeed = 1;
	}

    public virtual void Start()
    {
		floatup = false;
		// Update reads hologramModel's Renderer every frame, so this slot must be filled.
		if(hologramModel == null)
			Debug.LogError("You need to apply a model to the Hologram Model slot. The model must contain 1st the the Hologram Static Shader then the Hologram Solid Shader. Refer to the demo scene for an example if needed.");
	}

    public virtual void Update()
    {
		//COMPLETE ROTATION SECTION, TO USE ON GAMEOBJECTS ONLY
		transform.Rotate(Vector3.right * rotateSpeed);
		// Rotation is per frame, not per second. Zeroing the X and Z euler angles below leaves
		// only the world-Y spin.
		transform.Rotate(Vector3.up * rotateSpeed,Space.World);
		Quaternion q = transform.rotation;
		Vector3 euler = q.eulerAngles;
		euler.x = 0;
		q.eulerAngles = euler;
		transform.rotation = q;
		
		Quaternion r = transform.rotation;
		Vector3 euler1 = r.eulerAngles;
		euler1.z = 0;
		r.eulerAngles = euler1;
		transform.rotation = r;
		
		//BOB UP AND DOWN SECTION
		offsetX = Time.time * xSpeed;
		// Offsets grow with time: ySpeed 1 gives an offset of 10 after ten seconds.
		offsetY = Time.time * ySpeed;
		// floatup starts false, so the first step moves down; each coroutine flips it after its
		// wait.
		if(System.Convert.ToBoolean(floatup))
			StartCoroutine_Auto(floatingup());
		else if(!System.Convert.ToBoolean(floatup)) 
			StartCoroutine_Auto(floatingdown());
		
		//FLICKER SECTION
		flickerAlpha = Random.Range(minFlicker,maxFlicker);
		{
		    // Alpha is redrawn each frame between minFlicker and maxFlicker; the defaults give 0
		    // to 1.
		    Color modelColor = hologramModel.GetComponent<Renderer>().material.color;
		    modelColor.a = flickerAlpha;
		    hologramModel.GetComponent<Renderer>().material.color = modelColor;
		}
		
		//SHADER FLICKER CHECK
		if(maxFlicker > 2) 
			Debug.LogError("Max flicker amount should not exceed 2");
		// These checks only log; out-of-range values are still applied.
		if(minFlicker < -1) 
			Debug.LogError("Min flicker amount should not go below -1");

		//TEXTURE OFFSET SECTION
		hologramModel.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offsetX, offsetY);

    }

    public virtual IEnumerator floatingup()
    {
				Vector3 position = transform.position;
				// At shakeIntensity 0.1 and 60 fps, each step moves about 0.0017 units.
				position.y = transform.position.y + shakeIntensity * Time.deltaTime;
				transform.position = position;
				yield return new WaitForSeconds(floatUpSpeed);
				floatup = false;
  	}

    public virtual IEnumerator floatingdown()
    {
				Vector3 position = transform.position;
				position.y = transform.position.y - shakeIntensity * Time.deltaTime;
				transform.position = position;
				yield return new WaitForSeconds(floatDownSpeed);
				floatup = true;
  	}

    public virtual void Main()
    {
    }
}
