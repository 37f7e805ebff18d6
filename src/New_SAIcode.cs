/*
 * Drives a bot that wanders, turns away from obstacles and shoots the player. Each Update reports
 * AnimStatus and the gun's pitch to CharacterInterface. Then, unless Freeze is set, Ticking aims
 * and fires at Enemy, turns in place while Status is 3, or walks forward. Every SearchReapeatTime
 * seconds SearchTarget casts a ray at the player to switch attack mode on or off. IDead and
 * Restore, sent by BOTINterface, freeze and release the bot.
 */
using UnityEngine;

public class New_SAIcode : MonoBehaviour {

	public int Status;
	public float DetectedRange= 3f;
	public float FindWayRange=10f;
	public float WalkSpeed=3.5f;
	public float RotateSpeed;
	public float Attackrange=60f;

	private float LastSearch;
	public float SearchReapeatTime= 3f;
	public GameObject ThePlayer;

	public bool EnemyDetected;

	public int AILevel;
	public GameObject DetectedObject;

	public float Range;
	public float EgularSendFreq = 0.15f;
	float EgularSendTime= -99f;

	public int Side;
	public bool buff;
	public float DetectRange= 20f;

	public int AnimStatus;

	public GameObject Gun;

	public int Diddifulty;

	public GameObject EnemyDetecPos;
	public float EnemyAttackedRange;

	public Transform Enemy;

	public float AttackDamp;
	public bool EnemyDetectedBool;
	public bool Freeze;

	public float[] SearchTime;
	public float[] AttackDampTime;
	public LayerMask Mask;
	public int LastSendAnim;
	public LayerMask GrounderMask;
	public bool LockJump;

	public LayerMask NoneDetectLayer;

	public GameObject ResetPoint;

	public CharacterPrefabInterface CharacterInterface;

	// Use this for initialization
	void Start () {
		ThePlayer = GameObject.FindGameObjectWithTag ("Player");
		Range = DetectedRange;
		Status = 3;
		ResetPoint = GameObject.Find ("ResetPoint");
		SetDifficulty (OfflineManager.BOTDifficulty);
	}

	/// <summary>
	/// NewDif indexes both arrays directly, so each array needs an entry for every difficulty level
	/// passed in.
	/// </summary>
	void SetDifficulty(int NewDif)
	{
		AttackDamp = AttackDampTime [NewDif];
		SearchReapeatTime = SearchTime [NewDif];
	}

	// Update is called once per frame
	void Update () {

		CharacterInterface.UpdatePlayerStatus (AnimStatus, Gun.transform.eulerAngles.x, 0);
		LastSendAnim = AnimStatus;
		if(!Freeze)
			Ticking ();
	}

	void SearchTarget()
	{
		// A bot that falls below y = -300 is put back at ResetPoint with its velocity cleared.
		if (transform.position.y < -300f) 
		{
			transform.position = ResetPoint.transform.position;
			GetComponent<Rigidbody>().velocity = Vector3.zero;

		}

		bool Detected=false;

		RaycastHit hit;

		Vector3 PlayerDirection = ThePlayer.transform.position - transform.position;

		Debug.DrawRay(transform.position, PlayerDirection, Color.black);
		// This only counts when the first hit within Attackrange on the NoneDetectLayer layers is
		// tagged Player, so a collider in between blocks detection.
		if (Physics.Raycast (transform.position, PlayerDirection, out hit, Attackrange , NoneDetectLayer.value)&& hit.transform.tag== "Player") {
			Enemy = ThePlayer.transform;
			Detected = true;
		} 

		if(Detected)
		{	
			EnemyDetectedBool = true;
			Status = 4; ///Attention
		}
		else
		{
			EnemyDetectedBool = false;
			// Enemy keeps its last value; only the attack flag and the gun's firing are switched
			// off.
			Gun.SendMessage("OpenFireSwitch", false);
		}
	}

    void Ticking() // Ticking looks at the detected ray and makes sure the object is doing something when the ray hits something
    {

        Vector3 Orgin = DetectedObject.transform.position;

        Vector3 Direction = gameObject.transform.forward;

        Debug.DrawRay(Orgin , Direction * Range , Color.red);

        if (EnemyDetectedBool)
        {
            Vector3 targetDirection = Enemy.position- transform.position;
            // Zeroing y keeps the body level while Gun pitches separately; a larger AttackDamp
            // makes the Slerp turn faster.
            targetDirection.y = 0;

            Quaternion toRotation = Quaternion.LookRotation(targetDirection);
            transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, Time.deltaTime * AttackDamp);

            Gun.transform.LookAt(Enemy);
            Gun.SendMessage("OpenFireSwitch", true);

            if (!LockJump)
            {
                AnimStatus = 55;
            }
        }
        else if (Physics.Raycast(Orgin, Direction, DetectedRange, Mask.value) || Status == 3) // If Ai Status is 3 then it will not walk further 
        {
            // buff is cleared again before this block ends. So every Status 3 frame turns one step
            // toward Side, until nothing lies within FindWayRange ahead and Status 1 hands over to
            // walking.
            if (Status == 3 && !buff)
            {
                buff = true;
                if (Side == 0)
                    transform.Rotate(Vector3.up * RotateSpeed * Time.deltaTime);
                else
                    transform.Rotate(Vector3.down * RotateSpeed * Time.deltaTime);

                if (!Physics.Raycast(Orgin, Direction, FindWayRange, Mask.value))
                {
                    buff = true;
                    wait(1f);
                    Status = 1;
                }
                wait(5f);

                buff = false;
                if (!LockJump)
                {
                    AnimStatus = 2;
                }
                Vector3 G = Gun.transform.eulerAngles;
                G.x = 0f;
                Gun.transform.eulerAngles = G;
            }

            else
            {
                // Range with int bounds excludes the maximum, so Side is 0 or 1; turning starts on
                // the next frame.
                Side = UnityEngine.Random.Range(0, 2);
                Status = 3;
            }
        }
        else if (!Physics.Raycast(Orgin, Direction, DetectedRange, Mask.value) && Status != 3) // If Ai Status is 3 then it will not walk further 
        {
            transform.Translate(Vector3.forward * WalkSpeed * Time.deltaTime);
            if (!LockJump)
            {
                AnimStatus = 2;
            }
            Vector3 G = Gun.transform.eulerAngles;
            G.x = 0f;
            Gun.transform.eulerAngles = G;
            Status = 1;
        }
    


		// LastSearch starts at 0, so the first search runs once Time.time exceeds
		// SearchReapeatTime.
		if (Time.time > LastSearch + SearchReapeatTime)
        {
            SearchTarget();
            LastSearch = Time.time;
        }
    }

	void wait (float WaitTime)
	{

	}

	public void IDead()
	{
		Gun.SendMessage ("OpenFireSwitch", false);
		Freeze = true;
		gameObject.tag = "Untagged";
	}

	public void Restore()
	{
		Freeze = false;
		gameObject.tag = "BotDetected";
		// BOTINterface.Restore sends this message after placing the bot, so the point picked here
		// is where it ends up.
		GameObject[] Lst = GameObject.FindGameObjectsWithTag ("RebornPoint");
		int i = UnityEngine.Random.Range (0, Lst.Length);
		gameObject.transform.position = Lst [i].transform.position;

	}
		
	public void FireABullet()
	{
        CharacterInterface.SyncronizeFire();
    }

	public void SendDamageToPlayer(int DamageGot)
	{
		ThePlayer.GetComponent<Health> ().MinusHealth (DamageGot, transform.position);
	}
}
