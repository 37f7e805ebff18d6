/*
 * Drives an offline bot's patrol, aim and strafing, and links it to its gun and a character
 * interface. Each frame Update reports AnimStatus, gun pitch and Reload to CharacterInterface,
 * then runs Ticking unless the bot is frozen. Ticking fires at a detected enemy, walks, turns away
 * from an obstacle or picks a turn side, and calls SearchTarget every SearchReapeatTime seconds.
 * The gun is switched on or off through SendMessage("OpenFireSwitch"), and it calls back
 * FireABullet and SendDamageToPlayer. A coroutine rerolls RanEverySec every five seconds to set
 * the strafing timing.
 */
using UnityEngine;
using System.Collections;

public class SimpleAICodes : MonoBehaviour {
	//Bot framework
	public int Status;
	public GameObject ThePlayer;
	public bool EnemyDetected;
	public int AILevel;
	public GameObject DetectedObject;
	public float DetectedRange = 3;
	public float Range;
	public float RotateSpeed;
	public float FindWayRange =10;
	public int Side;
	public bool buff;
	public float WalkSpeed = 3.5F;
	//Animation
	public int AnimStatus;
	//Difficulty
	public int Diddifulty;
	//Eye
	public GameObject EnemyDetecPos;
	public float EnemyAttackedRange;
	//Attack Mode
	public Transform Enemy;
	public float AttackDamp;
	public float Attackrange = 60;
	public bool EnemyDetectedBool;
	public bool Freeze;
	public int Reload;
	private float RanEverySec;

	public float[]  SearchTime;
	public float SearchReapeatTime = 3 ;//In Sec
	public float[] AttackDampTime;
	public LayerMask Mask;
	public int LastSendAnim;
	public LayerMask GrounderMask;
	public bool LockJump;

	private float LastSearch;

	public GameObject Gun;
	public LayerMask NoneDetectLayer;
	public GameObject ResetPoint;
	public CharacterPrefabInterface CharacterInterface;

	public float EgularSendFreq = 0.15f;
	private float EgularSendTime = -99 ;

	public float DetectRange = 20;

	void Start () {
		ThePlayer = GameObject.FindGameObjectWithTag("Player");
		Range = DetectedRange;
		Status = 3;
		ResetPoint = GameObject.Find("ResetPoint");
		// Reads the static OfflineManager difficulty, so AttackDampTime and SearchTime need an
		// entry at that index.
		SetDifficulty(OfflineManager.BOTDifficulty);
		StartChangeEverySec();
		}

	void SetDifficulty(int NewDif){
		AttackDamp =	AttackDampTime[NewDif];
		SearchReapeatTime = SearchTime[NewDif];
		}

	void Update () {
		//HumemLike Functions
		CharacterInterface.UpdatePlayerStatus(AnimStatus,Gun.transform.eulerAngles.x,Reload);
		LastSendAnim = AnimStatus;
		if(!Freeze){
			Ticking();
		}
}

	void SearchTarget(){

		//ResetPosition
		if (transform.position .y < -300){
			transform.position = ResetPoint.transform.position;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			}

		bool FindEnemey = false;
		RaycastHit hit;
		Vector3 ToPlayer = ThePlayer.transform.position - transform.position;
		Debug.DrawRay(transform.position,ToPlayer,Color.black);
		// The player counts as seen only if the first hit within Attackrange on NoneDetectLayer is
		// tagged Player.
		if (Physics.Raycast(transform.position,ToPlayer,out hit,Attackrange ,NoneDetectLayer.value)){
			if (hit.transform.tag == "Player"){
				Enemy = ThePlayer.transform;
				FindEnemey = true;
				}
			}

		if (FindEnemey){
			Vector3 ToEnemy = Enemy.position - transform.position;
			// The bot engages only within (BOTDifficulty+1)*10 units, which is 30 at difficulty 2.
			// A player who is visible but farther away leaves both flags unchanged.
			if (ToEnemy.magnitude < (OfflineManager.BOTDifficulty+1) *10){
			EnemyDetectedBool = true;
			Status = 4;
			}
			
		}
		else{
			EnemyDetectedBool = false;
			// Losing sight of the player stops the gun.
			Gun.SendMessage("OpenFireSwitch" ,false );
		}


	}

	void Ticking(){
		//Bot Gui
		Vector3 StartPos = DetectedObject.transform.position;	
		Vector3 direct = gameObject.transform.forward;
		Debug.DrawRay(StartPos,direct * Range, Color.red);
		//Check if Enemy is Detected
		if (EnemyDetectedBool)
		{
			Vector3 TargetDir = Enemy.position - transform.position;
			TargetDir.y = 0;
			Quaternion targetRotation = Quaternion.LookRotation( TargetDir );
			transform.rotation = Quaternion.Slerp(transform.rotation,targetRotation,Time.deltaTime*AttackDamp);
			Gun.transform.LookAt(Enemy);
			// Fire stays switched on each frame while the bot is engaged.
			Gun.SendMessage("OpenFireSwitch" ,true );
			if (LockJump == false)
			{

			// Strafing only happens above difficulty 1.
			if (OfflineManager.BOTDifficulty >1){
				// RanEverySec is an integer from 1 to 4. With RanEverySec 2, a Time.time%5 of 3.5
				// or more strafes right, a value above 1.5 and up to 2 strafes left, and anything
				// else stands. With RanEverySec 4 the right window above 5.5 is never reached.
				if (Time.time%5 >= RanEverySec + 1.5f)
					{
					transform.Translate(Vector3.right * WalkSpeed * Time.deltaTime);
					AnimStatus = 22;
					}
				else
					if (Time.time%5 <= RanEverySec && Time.time%5 > 1.5)
					{
						transform.Translate(Vector3.left * WalkSpeed * Time.deltaTime);
					AnimStatus = 19;
					}
					else{
						AnimStatus = 55 ;
						}

						}
			else{
						AnimStatus = 55 ;
						}


				}
		}
		else 
		//Back to Start Points if Fail to Find target
		if (!Physics.Raycast(StartPos,direct,DetectedRange,Mask.value) && Status != 3){
			transform.Translate(Vector3.forward * WalkSpeed * Time.deltaTime);
			if (LockJump == false)
			{
			AnimStatus = 2;
			}
			// Pitch is zeroed so the gun points level while walking.
			Vector3 AdGun = Gun.transform.eulerAngles ;
			AdGun.x = 0;
			Gun.transform.eulerAngles = AdGun;
			Status = 1;
		}
		else if (Status == 3 && buff ==false)
			{//Rotation if bot finds wall
			buff = true;
			//Rotation according to the value got into
			if (Side == 0)
			{
				transform.Rotate(Vector3.up * RotateSpeed * Time.deltaTime);
			}
			else
			{
				transform.Rotate(Vector3.down * RotateSpeed * Time.deltaTime);
			}

			if (!Physics.Raycast(StartPos,direct,FindWayRange,Mask.value)){
				buff = true;
				wait(1);
				// A clear FindWayRange ray sets Status to 1, so the walking branch can run on the
				// next frame.
				Status = 1;
				}
			wait(5);
 			buff = false;
			if (LockJump == false)
			{
			AnimStatus = 2;
			}
			Vector3 AdGun = Gun.transform.eulerAngles ;
			AdGun.x = 0;
			Gun.transform.eulerAngles = AdGun;
		} 
		else 
			{//The BOT States WalkingAround
			// The integer overload returns 0 or 1 for the turn direction.
			Side = Random.Range(0,2);
			Status = 3;
		}

			if (Time.time > LastSearch + SearchReapeatTime){
			SearchTarget();
			LastSearch = Time.time;
			}

	}
	void wait(float WaitTime){
	}


	public void IDead(){
		Gun.SendMessage("OpenFireSwitch" ,false );
		Freeze = true;
		gameObject.tag = "Untagged";
	}
	public void Restore(){
		Freeze = false;
		gameObject.tag = "BotDetected";
		// Respawns at a random RebornPoint, so at least one must exist.
		GameObject[] SPS = GameObject.FindGameObjectsWithTag("RebornPoint");
		int ra = UnityEngine.Random.Range(0,SPS.Length);
		gameObject.transform.position = SPS[ra].transform.position ;
	}

	public void FireABullet(){
		CharacterInterface.SyncronizeFire();
		}

	public void SendDamageToPlayer(int DamageGot){
		// Damage is applied through the player's Health component, together with this bot's
		// position.
		ThePlayer.GetComponent<Health>().MinusHealth( DamageGot,transform.position );
		}


	void StartChangeEverySec(){
		StartCoroutine(ChangeEverySec());
		}



	/// <summary>
	/// Loops for as long as the coroutine runs, rerolling once every 5 seconds.
	/// </summary>
	IEnumerator ChangeEverySec(){
		while(true){
			RanEverySec = UnityEngine.Random.Range(1,5);
		yield return new WaitForSeconds(5);
		}
	}
}
