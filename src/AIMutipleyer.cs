/*
 * Drives a shooting bot. Each frame it forwards animation index changes, and the gun's pitch no
 * more often than every EgularSendFreq seconds, to other components on this object by message.
 * Unless frozen, it then does one of three things: turns to face and fire at a locked target,
 * walks forward while a short obstacle ray is clear, or turns in place until a longer ray finds
 * open space. Every SearchReapeatTime seconds SearchTarget checks for a clear line of sight to the
 * player object and sets the lock and Status. IDead and Restore switch the frozen state and the
 * object's tag.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AIMutipleyer : MonoBehaviour
{
	//A I 设定
	public Transform Enemy; //机器人需要跟踪的目标
	public int AILevel = 0; //AI的智商设定， 0普通 1困难
	public float[] SearchTime; //每次寻找敌人的时间
	public float[] AttackDampTime; //相应时间
	public int Diddifulty = 0; //当前难度
	
	//A I 状态	
	public GameObject DetectedObject; //侦测器
	public float DetectedRange = 3;//障碍物探测器距离
	public float FindWayRange = 10;//找路探测器距离
	public float Range ;//探测范围
	public float WalkSpeed = 3.5f; //行进速度
	public float RotateSpeed;//转动路线速度
	public int Side; //回避R还是L
	public int Status; //0浏览地图 1正在发现敌对目标规则跟踪 2近战攻击 3 避开障碍物物体 4 攻击
	public GameObject ThePlayer;
	public GameObject EnemyDetecPos; //专供面向玩家检测器
	public bool EnemyDetected = false;//是否发现可疑生物？
	public float EnemyAttackedRange; //跟踪收到攻击的区域
	public float Attackrange = 60; //正式攻击的范围
	public float AttackDamp; //攻击时的转向速度
	public float SearchReapeatTime =3; //搜寻间隔
	public bool EnemyDetectedBool; //Target有没有锁定
	public bool Freeze; //冻结状态
	public bool buff; //障碍时回避状态缓冲用
	
	//动画
	public int AnimStatus; //直接读取放动画的编号
	public LayerMask Mask; //障碍物侦测遮罩
	public int LastSendAnim; //上次发送动画用的排序编号
	public float EgularSendFreq = 0.15f; //发送间隔
	/// <summary>
	/// Starts far in the past so the first Update sends the gun angle at once.
	/// </summary>
	float EgularSendTime = -99;
	public LayerMask GrounderMask; //接触地面判断
	public bool LockJump; //不能跳起
	float LastSearch; //上次侦测时间
	
	//武器
	public GameObject Gun; 
	
	public LayerMask NoneDetectLayer;
	public float DetectRange = 20;
	public GameObject ResetPoint;
	
	public void Start ()
	{
		ThePlayer = GameObject.FindGameObjectWithTag ("Player");
		
		Range = DetectedRange;
		
		// Starting in turning state 3 makes the bot look for a path before its first walk.
		Status = 3;
		
		ResetPoint = GameObject.Find ("ResetPoint");
	}
	
	public void SetDifficulty (int NewDif) //Control Manual
	{
		// Both arrays are indexed by NewDif, so each needs an entry at that index.
		AttackDamp = AttackDampTime [NewDif];
		SearchReapeatTime = SearchTime [NewDif];
	}
	
	public void Update ()
	{		
		// Only a changed index is sent, so the receiver is not messaged every frame.
		if (LastSendAnim != AnimStatus) {
			gameObject.SendMessage ("SetAnimatiobIndex", AnimStatus);
			LastSendAnim = AnimStatus;
		} //传送动画表演
		
		if (Time.time > EgularSendTime + EgularSendFreq) {
			EgularSendTime = Time.time;
			gameObject.SendMessage ("SetLookAngle", Gun.transform.eulerAngles.x);
		} //发送角度
		
		if (Freeze == false) {//正常状态
			Vector3 Position = DetectedObject.transform.position;
			Vector3 Forward = gameObject.transform.forward;
		
			Debug.DrawRay (Position, Forward * Range, Color.red); //出现障碍物
		
			if (EnemyDetectedBool == true) { //正式攻击
				Vector3 targetdir = Enemy.position - transform.position; 
				// Flattening the direction keeps the body yawing only, while the gun below aims
				// fully at the target.
				targetdir.y = 0;
				Quaternion LockON = Quaternion.LookRotation (targetdir);
				// Each frame covers a fraction deltaTime*AttackDamp of the remaining angle;
				// AttackDamp 6 at 60 fps turns 10% of the way.
				transform.rotation = Quaternion.Slerp (transform.rotation, LockON, Time.deltaTime * AttackDamp);
			
				Gun.transform.LookAt (Enemy);
				Gun.SendMessage ("OpenFireSwitch", true);
			
				//跳跳WALKER
				if (LockJump == false) {
					AnimStatus = 11;
				} 
			} else if (!Physics.Raycast (Position, Forward, DetectedRange, Mask.value) && Status != 3) {
				transform.Translate (Vector3.forward * WalkSpeed * Time.deltaTime); //行进
			
				//跳跳WALKER
				if (LockJump == false) { 
					AnimStatus = 1;
				} 
			
				Vector3 WalkGunAngles = Gun.transform.eulerAngles;
				WalkGunAngles.x = 0;
				Gun.transform.eulerAngles = WalkGunAngles;
				
				Status = 1;
			} else if (Status == 3 && buff == false) {
				buff = true;
				
				// Side 0 turns about +up and 1 about -up, at RotateSpeed degrees per second.
				if (this.Side == 0) {
					transform.Rotate (Vector3.up * RotateSpeed * Time.deltaTime);
				} else {
					transform.Rotate ((-Vector3.up) * RotateSpeed * Time.deltaTime);
				} //转弯
			
				// Walking resumes with Status 1 only once the longer FindWayRange ray is clear
				// too; by default that is 10 against the 3 of DetectedRange.
				if (!Physics.Raycast (Position, Forward, FindWayRange, Mask.value)) {
					buff = true;
					StartCoroutine (wait (1)); //直行一秒 -> 防止被遮住
					Status = 1;
				}
			
				StartCoroutine (wait (5));
				buff = false;
			
				//跳跳WALKER
				if (LockJump == false) {
					AnimStatus = 2;
				}
			
				Vector3 TurnGunAngles = Gun.transform.eulerAngles;
				TurnGunAngles.x = 0;
				Gun.transform.eulerAngles = TurnGunAngles;
			} else {
				// Reached when the short ray is blocked while not turning; integer Random.Range
				// excludes 2, so Side is 0 or 1.
				this.Side = UnityEngine.Random.Range (0, 2); 
				Status = 3;
			} //转弯的方向
			
			// LastSearch starts at 0, so with the default interval of 3 the first search comes
			// once the game clock passes 3 seconds.
			if (Time.time > LastSearch + SearchReapeatTime) {
				SearchTarget ();
				LastSearch = Time.time;
			} //周期性侦测
		}
	}
	
	public void SearchTarget () //搜寻敌人
	{		
		// A bot that fell below y -300 is moved to ResetPoint with its velocity cleared.
		if (this.transform.position.y < -300) { //打死y小于-300的又会跑回来
			this.transform.position = ResetPoint.transform.position;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
		
		bool MyDetect = false;
		RaycastHit Detected;
		Detected = default (RaycastHit);
		
		
		Vector3 MyDir = ThePlayer.transform.position - transform.position;
		Debug.DrawRay (this.transform.position, MyDir, Color.black);
		
		// The player counts as seen only if the first collider hit on NoneDetectLayer within
		// DetectRange is tagged Player; anything nearer hides it.
		if (Physics.Raycast (this.transform.position, MyDir, out Detected, DetectRange, NoneDetectLayer.value)) {	
			if (Detected.transform.tag == "Player") {
				Enemy = ThePlayer.transform;
				MyDetect = true;
			}
		}
		
		//反馈
		if (MyDetect == true) {
			// A lock sets Status 4 and enables Update's aiming branch; losing it returns to
			// walking Status 1 and tells the gun to stop firing.
			EnemyDetectedBool = true;
			Status = 4;
			return;
		} else {
			EnemyDetectedBool = false;	
			Status = 1;
			Gun.SendMessage ("OpenFireSwitch", false);
			return;
		}	
	}
	
	public System.Collections.IEnumerator wait (float WaitTime) //直行的时间
	{
		yield return new WaitForSeconds (WaitTime);  
	}
	
	public void IDead () //特殊事件
	{
		// Freeze stops movement and searching in Update, but animation and gun-angle messages are
		// still sent.
		Gun.SendMessage ("OpenFireSwitch", false);
		Freeze = true;
		gameObject.tag = "Untagged";
	}
	
	public void Restore ()
	{
		Freeze = false;
		// Restore always sets the tag BotDetected, whatever the tag was before IDead.
		gameObject.tag = "BotDetected";
	}
	
	public void Main() {}
}
