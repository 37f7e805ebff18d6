/*
 * Runs a bot's patrol and chase loop each frame unless Freeze is set. The bot turns toward a
 * detected enemy, walks forward while nothing is within DetectedRange, or turns a random way after
 * being blocked. Status and buff choose the branch: Status 3 means turning, 1 walking and 4
 * engaged, and buff stops the turn branch from running again until the wait1 coroutine clears it.
 * Every SearchReapeatTime seconds SearchTarget casts a ray at Player to set EnemyDetectedBool and
 * Status. IDead and Restore freeze or resume the loop and change the tag.
 */
using UnityEngine;
using System.Collections;

public class OfflineBotAI : MonoBehaviour {
	//Bot framework
	public int Status;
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
	//Eye
	public GameObject EnemyDetecPos;
	public float EnemyAttackedRange;
	//Attack Mode
	public Transform Enemy;
	public float AttackDamp;
	public float Attackrange = 60;
	public bool EnemyDetectedBool;
	public bool Freeze;
	//Difficulty
	public int Diddifulty;
	//Search
	public GameObject Player;
	public float DetectRange = 20;
	public float SearchReapeatTime = 3 ;//In Sec
	public float[]  SearchTime;
	public float[] AttackDampTime;
	public LayerMask Mask;
	private float LastSearch;

	
	public GameObject Gun;
	public LayerMask NoneDetectLayer;
	public GameObject ResetPoint;
	void Start () {
		Range = DetectedRange;
		Status = 3;
		// Both arrays are indexed by Diddifulty, so each must have an entry at that index.
		AttackDamp = AttackDampTime[Diddifulty];
		SearchReapeatTime = SearchTime[Diddifulty];
		ResetPoint = GameObject.Find("ResetPoint");
		}
	void Update () {
		//Patrol System
		if(!Freeze){
			Vector3 StartPos = DetectedObject.transform.position;	
			Vector3 direct = gameObject.transform.forward;
			Debug.DrawRay(StartPos,direct * Range, Color.red);
			//Check if Enemy is Detected
			if (EnemyDetectedBool){
				Vector3 TargetDirection = Enemy.position - transform.position;
				// The height difference is zeroed so the bot only yaws toward the enemy and never
				// tilts.
				TargetDirection.y = 0;
				Quaternion targetRotation = Quaternion.LookRotation( TargetDirection );
				// Slerp moves a fraction deltaTime*AttackDamp of the way each frame, so a larger
				// AttackDamp turns faster.
				transform.rotation = Quaternion.Slerp(transform.rotation,targetRotation,Time.deltaTime*AttackDamp);

				//Gun
				Gun.transform.LookAt(Enemy);


				AnimStatus = 55;
				//Back to Start Points if Fail to Find target
				}
				else if (!Physics.Raycast(StartPos,direct,DetectedRange,Mask.value) && Status != 3){
					transform.Translate(Vector3.forward * WalkSpeed * Time.deltaTime);
					AnimStatus = 10;
					Status = 1;
				}
				else if (Status == 3 && buff ==false)
				{//Rotation if bot finds wall
				// buff stays true until wait1 clears it 5 seconds later, so this branch rotates
				// for one frame per cycle.
				buff = true;
				//Rotation according to the value got into
				if (Side == 0)
				{
					transform.Rotate(Vector3.up * RotateSpeed * Time.deltaTime);
				}
				else{
					transform.Rotate(Vector3.down * RotateSpeed * Time.deltaTime);
				}

				// When the longer FindWayRange ray is clear, wait0 sets Status to 1 after one
				// second so walking can resume.
				if (!Physics.Raycast(StartPos,direct,FindWayRange,Mask.value)){
				buff = true;
				StartCoroutine(wait0());
				}
				StartCoroutine(wait1());
			} 
			else 
				{//The BOT States WalkingAround
			// The integer overload returns 0 or 1, which picks the turn direction.
			Side = Random.Range(0,2);
			Status = 3;
			}

			if (Time.time > LastSearch + SearchReapeatTime){
			SearchTarget();
			LastSearch = Time.time;
			}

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
			Vector3 PlayerDirection = Player.transform.position - transform.position;
			Debug.DrawRay(transform.position,PlayerDirection,Color.black);
			// The enemy counts as seen only if the first hit within DetectRange on NoneDetectLayer
			// is tagged Player.
			if (Physics.Raycast(transform.position,PlayerDirection,out hit,DetectRange ,NoneDetectLayer.value)){
				if (hit.transform.tag == "Player"){
					print ("Searched Ene");
					Enemy = Player.transform;
					FindEnemey = true;
				}
				
			}
			if (FindEnemey){
				EnemyDetectedBool = true;
				Status = 4;
				}
				else{
				EnemyDetectedBool = false;
				Status = 1;
				}


		}

		IEnumerator wait0(){
			yield return new WaitForSeconds(1);
			Status = 1;
			}

		IEnumerator wait1(){
			yield return new WaitForSeconds(5);
			buff = false;
		AnimStatus = 1;
		}
		
		void IDead(){
		Freeze = true;
		gameObject.tag = "Untagged";
		}

		void Restore(){
		Freeze = false;
		gameObject.tag = "BotDetected";
		}
	}
