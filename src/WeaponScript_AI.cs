using UnityEngine;

public class WeaponScript_AI : MonoBehaviour
{
	//IDs
	public int Difficulty;
	//Public Values
	public int TotalAmmo = 200;
	public int fullAmmo=200;
	public int AmmoLeft= 200;
	public float fireRate = 2; //This is the amount of time that must pass before the gun can fire again
	public float range = 100;//This is how far the gun can hit
	public float accuracy=0.1f;
	public float AimAcc;
	public float accuracyOrin;
	public float gunforce = 600;//This is the amount of force that the impact of the bullet causes on whatever the bullet hits
	public float FireRateC;
	public int GunDamage = 20; //This is how much damage does the gun do.
	public float GearsReadytime = 3;
	//Gun Status
	public bool Aim;
	public LayerMask layerMask;
	public GameObject RayStart;
	public float AimAdjustx;
	public float AimAdjusty;
	public bool Shooting;
	public bool OpenFire;
	public GameObject target;
	public GameObject ParNet;
	public GameObject ServerScript;
	public int BotID;
	//AI
	public int[] Damage;
	public float[] Accurate;
	public SimpleAICodes AIMotor;

	//Opens The Fire;
	public void OpenFireSwitch(bool IsOpen){
		OpenFire = IsOpen;
		}

	//Set Difficulty
	public void SetDifficulty(int NewDifficulty){
			GunDamage = Damage[NewDifficulty];
			accuracy = Accurate[NewDifficulty];
				}
					
	// Use this for initialization
	void Start () {
		ParNet = GameObject.FindGameObjectWithTag("OfflineParticleGenerater");
		SetDifficulty(OfflineManager.BOTDifficulty);
	}

	void Update () {
		// Work When open Fire

		if(OpenFire){
			if(AmmoLeft > 0){
				fires();
				Shooting=true;
				}else{
			geaready();
			}
		}
		Debug.DrawRay(RayStart.transform.position,gameObject.transform.TransformDirection(new Vector3(AimAdjustx+Random.Range(-0.01f,0.01f)*accuracy,AimAdjusty+Random.Range(-0.01f,0.01f)*accuracy,1))*range,Color.blue);
		}

	public void fires (){
		if (Time.time > FireRateC)
{
			FireRateC = Time.time + fireRate;
			firebullet();
		}
	}	


	void firebullet (){
		AmmoLeft--;
		AIMotor.FireABullet();
		Vector3 rayOrigin = RayStart.transform.position;
		RaycastHit hit;
		Vector3 CastDircetion = gameObject.transform.TransformDirection(new Vector3(AimAdjustx+Random.Range(-0.01f,0.01f)*accuracy,AimAdjusty+Random.Range(-0.01f,0.01f)*accuracy,1));
		if (Physics.Raycast(rayOrigin,CastDircetion,out hit,range,layerMask.value)) 
		{
			Vector3 hitPoint = hit.point;
			Quaternion hitRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);

			if(hit.rigidbody)
					{
					hit.rigidbody.AddForceAtPosition(gunforce*CastDircetion,hit.point);
					}
			if (hit.transform.tag=="Enemy"  ||  hit.transform.tag=="Player" ){
					ParNet.GetComponent<OfflineCreateParticle>().InstatiatePar(hitPoint,hitRotation,6);
					AIMotor.SendDamageToPlayer(GunDamage);
					Debug.Log("Shooted Player");
			}
		
 			if (hit.transform.tag=="Untagged")
 			{
			ParNet.GetComponent<OfflineCreateParticle>().InstatiatePar(hitPoint,hitRotation,0);
			}


			if (hit.transform.tag=="Wood")
 			{
			ParNet.GetComponent<OfflineCreateParticle>().InstatiatePar(hitPoint,hitRotation,2);
			}

			if (hit.transform.tag=="Metal")
 			{
			ParNet.GetComponent<OfflineCreateParticle>().InstatiatePar(hitPoint,hitRotation,3);
			}

			if (hit.transform.tag=="Dirt")
 			{
			ParNet.GetComponent<OfflineCreateParticle>().InstatiatePar(hitPoint,hitRotation,4);
			}
		}
	}
	void Empty (){
		if (Time.time > EmptySoundControl)
		{
			EmptySoundControl = EmptySoundControl + fireRate;
		}
	}

	void Drawing(){
		print("dsds");
	}
	
	void geaready(){
		
		accuracyOrin = accuracy;
		//We add more bullets to ammo
		AmmoLeft = fullAmmo;
	}
	float EmptySoundControl;

	void Switch(bool OnOff){

	}
}
