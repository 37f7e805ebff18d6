/*
 * Drives a first-person player each frame. It reads keyboard or touch input and moves a
 * CharacterController to walk, run, strafe, crouch, jump, make a second mid-air jump and fall over
 * time, then picks weapon-model animations to match. Update is the single entry point: whichever
 * movement branch runs last sets the integer actiontype, and footsteps and ActionDetective read
 * that value to pick surface step sounds and the shared static ActionNow code. Ground contact
 * comes from two sources, the static IsGroundedDetect.Ground flag and controller.isGrounded, and
 * jump, fall and landing state reset only when these agree with the timers. Start must run first,
 * because it caches the base speeds, step lengths and head height that crouching scales from.
 */
using UnityEngine;
using System.Collections;

public class LWCharacterController : MonoBehaviour
{
 
    /// <summary>
    /// Shared by every instance and readable from other code; Start resets it to 0 and
    /// ActionDetective rewrites it on every unlocked frame from the movement state.
    /// </summary>
    public static int ActionNow = 0;
    public GameObject MouseX;
    public GameObject MouseY;
    /// <summary>
    /// Copy of ActionNow taken at the top of Update, before ActionDetective runs, so it holds the
    /// value from the previous frame.
    /// </summary>
    public int ActioNowPrivate = 0;
    /// <summary>
    /// Start replaces this with the saved preference when one exists and then divides it by 100;
    /// MouseLook receives four times the result.
    /// </summary>
    public float MouseSensity = 0.2f;
    public float walkspeed = 1f;
    public float runspeed = 1f;
    /// <summary>
    /// Base speeds captured in Start. Crouching scales from these every frame, so the 0.4 factor
    /// never compounds.
    /// </summary>
    private float OriginWalkSpeed;
    private float OriginRunSpeed;
    public float height = 0;
    public float jumpspeed = 6f;
    /// <summary>
    /// Seconds passed to Wait after a landing that is not damaging.
    /// </summary>
    public float FallJumpableTime = 0.5f;
	public float RunAnimSpeed = 1;
	public float WalkAnimSpeed = 1;
    /// <summary>
    /// Landing threshold on vertical velocity. It is negative, so a landing needs a downward speed
    /// greater than its magnitude.
    /// </summary>
    public float fallspeed = -2;
    private bool falling = true;
    /// <summary>
    /// Movement mode of the current frame: 0 idle, 1 forward walk, 2 backward walk, 3 left strafe,
    /// 4 right strafe, 5 forward run, 6 backward run. Each movement branch in Update overwrites it,
    /// so the last branch to run wins.
    /// </summary>
    public int actiontype = 0;
	public float CrouchDownSpeed = 0.6f;
    public float StandUpSpeed = 0.6f;
	/// <summary>
	/// Seconds after the Run button is released before forward running is allowed again.
	/// </summary>
	public float RunCalmTime = 0.5f;
    public bool IsFire = false;
    public bool IsAim = false;
    public bool IsLoading = false;
    public GameObject playerWeapons;
    public GameObject MainCamera;
    public GameObject WeaponFallAnim;
    private Vector3 velocity = Vector3.zero;
    public float gravity = 10f;
    /// <summary>
    /// World-space down direction of this transform, computed once in Start.
    /// </summary>
    public Vector3 DownVector;
    private Vector3 velocity2 = Vector3.zero;
    public float NextJump = 0f;
    private float JumpTimeSet;
	private bool JumpAble = false;
	/// <summary>
	/// A vertical velocity below this marks the next landing as damaging; faller consumes the flag.
	/// </summary>
	public float FallDamagedSpeed;
	public float DoubleJumnpingSpeed = 8f;
    public float fallDamageValue = -3;
    private bool fallDamage = false;
	
	public AudioClip[] drop;
	
	public AudioClip FallEffect;
	
	public GameObject PlayerHead;
	
	public float CrouchAnimSpeed = 1;
	
	public bool Crouching;
	
	public float PeoneAnimSpeed = 1;
	
	public bool Proning;
	
	public float crouchHight = 0;
    /// <summary>
    /// Head local height captured in Start; standing up eases back to it.
    /// </summary>
    private float OrinHight;
	
	public GameObject RuningAnim;
	
    public bool Shooting = false;
    public bool IsAiming = false;
	
	public AudioClip JumpJetSE;
    /// <summary>
    /// Vertical velocity recorded at the last landing.
    /// </summary>
    public float TheFallSpeed = 0;
    /// <summary>
    /// Time after which forward running may start again, pushed later on each Run release.
    /// </summary>
    public float RunAllowTime = 0;
    public GameObject NetWorkManager;

    public CharacterController controller;
    /// <summary>
    /// Time the controller last left the ground, or the time of a double jump. Fall speed grows
    /// with the time elapsed since this.
    /// </summary>
    private float LeftGroundedTime;
    public bool LeftGroundedTimeBool = false;
    /// <summary>
    /// Update and MobileJump overwrite this with the time a jump starts, and the jump flags are not
    /// cleared until 0.3 s after it.
    /// </summary>
    public float JumpLeftGroundTime = 0.5f;
    public bool Jumping = false;
    public bool DoubleJumping = false;
    /// <summary>
    /// While true, Update does nothing, so no movement, gravity or landing check runs.
    /// </summary>
    public static bool PlayerMovementLocked = false;
    public bool UseGravity = true;
    private bool RunPlayed = false;
    public bool IsLockWalk = false;
    public bool IsLockRun = false;
    /// <summary>
    /// Scratch vector for editing the head's local position, since one component of a transform
    /// position cannot be assigned directly.
    /// </summary>
    public Vector3 Temp;
    public AudioClip[] concrete;
    public AudioClip[] wood;
    public AudioClip[] dirt;
    public AudioClip[] metal;
    public AudioClip[] snow;
    /// <summary>
    /// Gate for step sounds. A step clears it and WalkStepWait sets it again after the step length,
    /// allowing one clip per interval.
    /// </summary>
    private bool step = true;
    public float audioStepLengthWalk = 0.45f;
    public float audioStepLengthRun = 0.25f;
    /// <summary>
    /// Base step lengths from Start; crouching multiplies them by 2.5.
    /// </summary>
    private float OrinaudioStepLengthWalk;
    private float OrinaudioStepLengthRun;
    private float TimeSet = 0.0F;
    
    void Start()
    {
        // ActionNow and PlayerMovementLocked are static, so values left by an earlier instance
        // persist until they are reset here.
        ActionNow = 0;
        PlayerMovementLocked = false;
        SetMouseSensityData();
        OrinHight = PlayerHead.transform.localPosition.y;
        OriginWalkSpeed = walkspeed;
        OriginRunSpeed = runspeed;
        OrinaudioStepLengthWalk = audioStepLengthWalk;
        OrinaudioStepLengthRun = audioStepLengthRun;
        DownVector = transform.TransformDirection(new Vector3(0, -1, 0));
		// These lookups need the Run and Walk states on playerWeapons and the ToRun and ToWalk
		// states on RuningAnim to exist.
		playerWeapons.GetComponent<Animation>()["Run"].speed = RunAnimSpeed;
        playerWeapons.GetComponent<Animation>()["Walk"].speed = WalkAnimSpeed;
		RuningAnim.GetComponent<Animation>().GetComponent<Animation>()["ToRun"].speed = 2;
		RuningAnim.GetComponent<Animation>().GetComponent<Animation>()["ToWalk"].speed = 1.5f;
        controller = this.GetComponent<CharacterController>();
		RunPlayed = false;
		// Falls back to the object tagged NetWorkManager when none is assigned; MobileJump calls
		// into it on a double jump.
		if(NetWorkManager == null){
			NetWorkManager = GameObject.FindGameObjectWithTag("NetWorkManager");
		}
    }

    void Update()
    {
        if (!PlayerMovementLocked)
        {
            ActioNowPrivate = ActionNow;
            IsFire = WeaponManager.IsShooting;
            IsAim = WeaponManager.IsAiming;
            IsLoading = WeaponRifle.Loading;
			// Releasing Run starts a cool-down. With RunCalmTime 0.5 and a release at 10.0 s,
			// forward running is refused until after 10.5 s. Backward running does not check it.
			if(Input.GetButtonUp("Run")){
				RunAllowTime = Time.time + RunCalmTime;
			}
			
			// RunPlayed records whether ToRun was last played on RuningAnim. While running
			// upright, leaving the ground plays ToWalk and landing plays ToRun, but ToRun is
			// skipped if a clip is still playing, although RunPlayed is set anyway. In any other
			// state ToWalk plays once if ToRun was last.
			if(actiontype == 5 && !Crouching){
				if(RunPlayed&&!IsGroundedDetect.Ground){
					RuningAnim.GetComponent<Animation>().Play("ToWalk");
					RunPlayed = false;
				}
				if(!RunPlayed&&IsGroundedDetect.Ground){
					if(!RuningAnim.GetComponent<Animation>().isPlaying){
                        RuningAnim.GetComponent<Animation>().Play("ToRun");
					}
                    RunPlayed = true;
				}
			}else{
				if(RunPlayed){
					RuningAnim.GetComponent<Animation>().Play("ToWalk");
					RunPlayed = false;
				}
			}
			
			// A local reset to zero each frame, so SmoothDamp starts from rest every frame instead
			// of carrying its velocity across frames.
			float velocityt = 0;
			
			// On desktop, crouching follows left ctrl being held. With mobile input, Crouching
			// keeps whatever value other code gave it.
			if(TouchScreenInput.IsUsingMobileInput == false){
				if(Input.GetKey("left ctrl")){
					Crouching = true;
				}else{
					Crouching = false;
				}
			}
			
			// Crouched values are recomputed from the base values every frame. With walkspeed 1
			// and a step length of 0.45, crouching gives a speed of 0.4 and a 1.125 s step
			// interval, and the weapon walk and run animations slow to 40%.
			if(Crouching == true){
				Temp = PlayerHead.transform.localPosition;
				Temp.y = Mathf.SmoothDamp(PlayerHead.transform.localPosition.y,crouchHight,ref velocityt,CrouchDownSpeed);
				PlayerHead.transform.localPosition = Temp;
				walkspeed = OriginWalkSpeed * 0.4f;
                audioStepLengthWalk = OrinaudioStepLengthWalk * 2.5f;
                audioStepLengthRun = OrinaudioStepLengthRun * 2.5f;
                playerWeapons.GetComponent<Animation>()["Walk"].speed = WalkAnimSpeed * 0.4f;
                runspeed = OriginRunSpeed * 0.4f;
                playerWeapons.GetComponent<Animation>()["Run"].speed = RunAnimSpeed * 0.4f;
				
			}
			
			// Standing restores every base value and eases the head back to its starting height.
			if(Crouching == false){
				Temp = PlayerHead.transform.localPosition;
				Temp.y = Mathf.SmoothDamp(PlayerHead.transform.localPosition.y,OrinHight,ref velocityt,StandUpSpeed);
				PlayerHead.transform.localPosition = Temp;
                audioStepLengthWalk = OrinaudioStepLengthWalk;
                audioStepLengthRun = OrinaudioStepLengthRun;
                walkspeed = OriginWalkSpeed;
                playerWeapons.GetComponent<Animation>()["Walk"].speed = WalkAnimSpeed;
                runspeed = OriginRunSpeed;
                playerWeapons.GetComponent<Animation>()["Run"].speed = RunAnimSpeed;
			}
			
            // On touch, MoveStatusY 0 is forward and 1 is backward, MoveStatusX 0 is right and 1
            // is left, and -1 on both means no touch movement.
            if (Input.GetButton("MoveFoward") || TouchScreenInput.MoveStatusY == 0)
            {
                if (!IsLockWalk)
                {
                    // footsteps runs before actiontype is set below, so it plays the sound for the
                    // mode from the previous branch or frame.
                    footsteps();
                    if ((Input.GetButton("Run") || TouchScreenInput.IsRun) && Time.time > RunAllowTime)
                    {
						// With Run held, forward motion happens only when no strafe key is held.
						// The walk branch is the else of the run test, so run plus strafe leaves
						// out forward motion for the frame.
						if(!Input.GetButton("MoveLeft") && !Input.GetButton("MoveRight")){
	                        controller.Move(this.transform.forward * runspeed * Time.deltaTime);
	                        if (IsGroundedDetect.Ground)
	                        {
	                            playerWeapons.GetComponent<Animation>().CrossFade("Run");
	                        }
	                        else
	                        {
	                            // In the air the weapon shows the idle clip instead of the run
	                            // clip.
	                            playerWeapons.GetComponent<Animation>().CrossFade("IdleAnim");
	                        }
	                        actiontype = 5;
						}
                    }
                    else
                    {
                        controller.Move(this.transform.forward * walkspeed * Time.deltaTime);
                        if (IsGroundedDetect.Ground)
                        {
                            playerWeapons.GetComponent<Animation>().CrossFade("Walk");
                        }
                        actiontype = 1;
                    }
                }
            }

            if (Input.GetButton("MoveBackward") || TouchScreenInput.MoveStatusY == 1)
            {
                if (!IsLockWalk)
                {
                    footsteps();
                    if (Input.GetButton("Run") || TouchScreenInput.IsRun)
                    {
						if(!Input.GetButton("MoveLeft") && !Input.GetButton("MoveRight")){
	                        // Backward running moves at 70% of runspeed and plays the run clip
	                        // even in the air.
	                        controller.Move(this.transform.forward * -0.7f * runspeed * Time.deltaTime);
	                        playerWeapons.GetComponent<Animation>().CrossFade("Run");
	                        actiontype = 6;
						}
                    }
                    else
                    {
                        controller.Move(this.transform.forward * -walkspeed * Time.deltaTime);
                        playerWeapons.GetComponent<Animation>().CrossFade("Walk");
                        actiontype = 2;
                    }
                }
            }

            // Strafing always uses walkspeed and sets mode 3 or 4, overriding any forward or
            // backward actiontype set earlier this frame.
            if (Input.GetButton("MoveRight") || TouchScreenInput.MoveStatusX == 0)
            {
                if (!IsLockWalk)
                {
                    footsteps();
                    controller.Move(this.transform.right * walkspeed * Time.deltaTime);
                    playerWeapons.GetComponent<Animation>().CrossFade("Walk");
                    actiontype = 4;
                }
            }

            if (Input.GetButton("MoveLeft") || TouchScreenInput.MoveStatusX == 1)
            {
                if (!IsLockWalk)
                {
                    footsteps();
                    controller.Move(-this.transform.right * walkspeed * Time.deltaTime);
                    playerWeapons.GetComponent<Animation>().CrossFade("Walk");
                    actiontype = 3;
                }

            }
            // Idle on desktop needs no movement button held and neither Jump nor Crouch pressed
            // this frame; otherwise actiontype keeps the value from the last branch.
            if (TouchScreenInput.IsUsingMobileInput == false)
            {
                if (!Input.GetButton("MoveLeft") && !Input.GetButton("MoveRight") &&
                          !Input.GetButton("MoveBackward") && !Input.GetButton("MoveFoward") && !Input.GetButtonDown("Jump") && !Input.GetButtonDown("Crouch"))
                {
                    actiontype = 0;
                    playerWeapons.GetComponent<Animation>().CrossFade("IdleAnim");
                }
            }
            else
            {
                if (TouchScreenInput.MoveStatusX == -1 && TouchScreenInput.MoveStatusY == -1)
                {
                    actiontype = 0;
                    playerWeapons.GetComponent<Animation>().CrossFade("IdleAnim");
                }
            }


            // Touch running moves forward on its own, independent of the move stick, unless
            // IsLockRun is set.
            if (TouchScreenInput.IsRun && !IsLockRun)
            {
                controller.Move(this.transform.forward * runspeed * Time.deltaTime);
                if (IsGroundedDetect.Ground)
                {
                    playerWeapons.GetComponent<Animation>().CrossFade("Run");
                }
                else
                {
                    playerWeapons.GetComponent<Animation>().CrossFade("IdleAnim");
                }
                actiontype = 5;
                footsteps();
            }

            // A jump starts only from the ground and never while crouched. This only sets the
            // timer and the flag; the upward motion is applied further down.
            if (Input.GetButton("Jump"))
            {
                if (IsGroundedDetect.Ground)
                {
                    if (!Crouching)
                    {
                        JumpLeftGroundTime = Time.time;
                        Jumping = true;
                        controller.Move(Vector3.zero);
                    }
                }
            }
			
			// The b key goes through MobileJump, which turns a jump already in progress into a
			// double jump.
			if(Input.GetKeyDown("b")){
				if(!Crouching){
					MobileJump();
				}
			}
			
			// The rise is a constant speed each frame, and the gravity step below subtracts a
			// growing fall speed. With jumpspeed 6 and gravity 10 the net upward rate is 6 - 10t,
			// so the jump peaks about 0.6 s after leaving the ground. A double jump uses
			// DoubleJumnpingSpeed instead.
			if(DoubleJumping == true){
				if(UseGravity == true){
					controller.Move(Vector3.up * DoubleJumnpingSpeed * Time.deltaTime);
				}
			}else{
		        if (Jumping == true)
		        {
		            if(UseGravity == true){
		            	controller.Move(Vector3.up * jumpspeed * Time.deltaTime);
		            }
		        }
			}

			// Any frame with vertical velocity below FallDamagedSpeed sets the flag, and it stays
			// set until faller handles the next landing.
			if(controller.velocity.y < FallDamagedSpeed){
				fallDamage = true;
			}

            // The first airborne frame only records the take-off time; fall motion starts on the
            // next frame.
            if (!controller.isGrounded && LeftGroundedTimeBool == false)
            {
                LeftGroundedTime = Time.time;
                LeftGroundedTimeBool = true;

            }
            else
            {
                if (!controller.isGrounded)
                {
                    Vector3 FallVelocity = Vector3.zero;
                    // Fall speed grows linearly with airborne time. At 0.5 s after leaving the
                    // ground with gravity 10 it is -5, so this frame moves -5 times deltaTime.
                    FallVelocity.y = (Time.time - LeftGroundedTime) * -gravity;
					if(UseGravity == true){
                		controller.Move(FallVelocity * Time.deltaTime);
					}
                }
            }

            // The 0.3 s margin stops the jump flags from clearing on the frames right after
            // take-off, while the detector may still report ground.
            if (IsGroundedDetect.Ground || controller.isGrounded)
            {
                if (Time.time > LeftGroundedTime && Time.time > JumpLeftGroundTime + 0.3f)
                {
					Jumping = false;
					DoubleJumping = false;
                } 
            }

            // Only the controller's own flag re-arms take-off timing; the detector flag alone does
            // not.
            if (controller.isGrounded)
            {
                LeftGroundedTimeBool = false;
            }

            // A landing is a vertical speed below fallspeed (by default a fall faster than 2 m/s) while
            // the ground detector reports contact. It can fire on several consecutive frames until the
            // speed settles.
            if (controller.velocity.y < fallspeed && IsGroundedDetect.Ground)
            {
                TheFallSpeed = controller.velocity.y;
                JumpAble = false;
                faller();

            }
            // Runs last, so ActionNow reflects the final actiontype and crouch state of this
            // frame.
            ActionDetective();
			
        }
    }




   /// <summary>
   /// Handles a landing by playing a random drop clip and the weapon Fall animation and setting
   /// JumpAble. A damaging landing also clears fallDamage. Other landings instead start Wait and
   /// issue a zero Move, which updates the controller's collision flags. drop must hold at least
   /// one clip, because Random.Range(0, 0) returns index 0.
   /// </summary>
   void faller()
    {
		if(fallDamage == true){
			falling = false;
			JumpAble = true;
	        fallDamage = false;
	        GetComponent<AudioSource>().PlayOneShot(drop[Random.Range(0,drop.Length)]);
	        WeaponFallAnim.GetComponent<Animation>().Play("Fall");
		}else{
	    	falling = false;
	        WeaponFallAnim.GetComponent<Animation>().Play("Fall");
	        GetComponent<AudioSource>().PlayOneShot(drop[Random.Range(0,drop.Length)]);
	        StartCoroutine(Wait (FallJumpableTime));
	        JumpAble = true;
            controller.Move(Vector3.zero);
		}       
    }
	
	/// <summary>
	/// If a jump is in progress and no double jump has happened yet, this starts a double jump. It
	/// resets LeftGroundedTime so the fall speed restarts from zero, plays JumpJetSE and calls
	/// SendJPEmit on the InGameController of NetWorkManager. Otherwise it starts a normal jump
	/// without checking for ground contact. The zero Move at the end updates the controller's
	/// collision flags.
	/// </summary>
	public void MobileJump(){
		if (Time.time > LeftGroundedTime && DoubleJumping == false && Jumping == true)
        {
            DoubleJumping = true;
            LeftGroundedTime = Time.time;
            GetComponent<AudioSource>().PlayOneShot(JumpJetSE);
			Debug.Log("Jump Jet Activated");
			
			NetWorkManager.GetComponent<InGameController>().SendJPEmit();
        }
        else
        {
            JumpLeftGroundTime = Time.time;
            Jumping = true;
        }
        controller.Move(Vector3.zero);
	}
	
   /// <summary>
   /// Picks a surface from IsGroundedDetect.GroundMe: Untagged uses the concrete clips, and a tag
   /// not listed plays nothing. Modes 1 to 4 use the walk step methods and modes 5 and 6 the run
   /// ones. Idle and airborne frames play nothing. The string match is case-sensitive, so the snow
   /// tag must be lowercase.
   /// </summary>
   void footsteps()
    {
        if (IsGroundedDetect.Ground)
        {
            if (actiontype == 1 || actiontype == 2 || actiontype == 3 || actiontype == 4)
            {
                if (IsGroundedDetect.GroundMe == "Concrete")
                {
                    WalkOnConcrete();
                }
                if (IsGroundedDetect.GroundMe == "Wood")
                {
                    WalkOnWood();
                }
                if (IsGroundedDetect.GroundMe == "Metal")
                {
                    WalkOnMetal();
                }
                if (IsGroundedDetect.GroundMe == "Dirt")
                {
                    WalkOnDirt();
                }
                if (IsGroundedDetect.GroundMe == "Untagged")
                {
                    WalkOnConcrete();
                }
                if (IsGroundedDetect.GroundMe == "snow")
                {
                    WalkOnSnow();
                }
            }
            if (actiontype == 5 || actiontype == 6)
            {
                if (IsGroundedDetect.GroundMe == "Concrete")
                {
                    RunOnConcrete();
                }
                if (IsGroundedDetect.GroundMe == "Wood")
                {
                    RunOnWood();
                }
                if (IsGroundedDetect.GroundMe == "Metal")
                {
                    RunOnMetal();
                }
                if (IsGroundedDetect.GroundMe == "Dirt")
                {
                    RunOnDirt();
                }
                if (IsGroundedDetect.GroundMe == "Untagged")
                {
                    RunOnConcrete();
                }
                if (IsGroundedDetect.GroundMe == "snow")
                {
                    RunOnSnow();
                }
            }
        }
    }

    /// <summary>
    /// Each step method plays one random clip from its surface array when the step gate is open and
    /// Proning is false, then reopens the gate after the walk or run step length. Walking on
    /// concrete and dirt plays at volume 0.7 and every other step at 1. Each array must hold at
    /// least one clip.
    /// </summary>
    void WalkOnConcrete()
    {
        if (!Proning)
        {
            if (step == true)
            {
                step = false;
                GetComponent<AudioSource>().clip = concrete[Random.Range(0, concrete.Length)];

                GetComponent<AudioSource>().volume = 0.7f;
                GetComponent<AudioSource>().Play();
                StartCoroutine("WalkStepWait", audioStepLengthWalk);
            }
        }
    }

    void RunOnConcrete()
    {
        if (!Proning)
        {
            if (step == true)
            {
                step = false;
                TimeSet = TimeSet + audioStepLengthRun;
                GetComponent<AudioSource>().clip = concrete[Random.Range(0, concrete.Length)];

                GetComponent<AudioSource>().volume = 1f;
                GetComponent<AudioSource>().Play();
                StartCoroutine("WalkStepWait", audioStepLengthRun);
            }
        }
    }




    /// <summary>
    /// Stores the flag in IsAiming; Update and ActionDetective use IsAim, copied from
    /// WeaponManager, rather than this field.
    /// </summary>
    void AinBool(bool Aiming)
    {
        IsAiming = Aiming;
    }

    void WalkOnWood()
    {
        if (!Proning)
        {
            if (step == true)
            {
                step = false;
                GetComponent<AudioSource>().clip = wood[Random.Range(0, wood.Length)];
                GetComponent<AudioSource>().volume = 1f;
                GetComponent<AudioSource>().Play();
                StartCoroutine("WalkStepWait", audioStepLengthWalk);
            }
        }
    }
    void RunOnWood()
    {
        if (!Proning)
        {
            if (step == true)
            {
                step = false;
                GetComponent<AudioSource>().clip = wood[Random.Range(0, wood.Length)];
                GetComponent<AudioSource>().volume = 1f;
                GetComponent<AudioSource>().Play();
                StartCoroutine("WalkStepWait", audioStepLengthRun);
            }
        }
    }

    void WalkOnDirt()
    {
        if (!Proning)
        {
            if (step == true)
            {
                step = false;
                GetComponent<AudioSource>().clip = dirt[Random.Range(0, dirt.Length)];
                GetComponent<AudioSource>().volume = 0.7f;
                GetComponent<AudioSource>().Play();
                StartCoroutine("WalkStepWait", audioStepLengthWalk);
            }
        }
    }

    void RunOnDirt()
    {
        if (!Proning)
        {
            if (step == true)
            {
                step = false;
                GetComponent<AudioSource>().clip = dirt[Random.Range(0, dirt.Length)];
                GetComponent<AudioSource>().volume = 1f;
                GetComponent<AudioSource>().Play();
                StartCoroutine("WalkStepWait", audioStepLengthRun);
            }
        }
    }

    void WalkOnMetal()
    {
        if (!Proning)
        {
            if (step == true)
            {
                step = false;
                GetComponent<AudioSource>().clip = metal[Random.Range(0, metal.Length)];
                GetComponent<AudioSource>().volume = 1f;
                GetComponent<AudioSource>().Play();
                StartCoroutine("WalkStepWait", audioStepLengthWalk);
            }
        }
    }

    void RunOnMetal()
    {
        if (!Proning)
        {
            if (step == true)
            {
                step = false;
                GetComponent<AudioSource>().clip = metal[Random.Range(0, metal.Length)];
                GetComponent<AudioSource>().volume = 1f;
                GetComponent<AudioSource>().Play();
                StartCoroutine("WalkStepWait", audioStepLengthRun);
            }
        }
    }
    void WalkOnSnow()
    {
        if (!Proning)
        {
            if (step == true)
            {
                step = false;
                GetComponent<AudioSource>().clip = snow[Random.Range(0, snow.Length)];
                GetComponent<AudioSource>().volume = 1f;
                GetComponent<AudioSource>().Play();
                StartCoroutine("WalkStepWait", audioStepLengthWalk);
            }
        }
    }

    void RunOnSnow()
    {
        if (!Proning)
        {
            if (step == true)
            {
                step = false;
                GetComponent<AudioSource>().clip = snow[Random.Range(0, snow.Length)];
                GetComponent<AudioSource>().volume = 1f;
                GetComponent<AudioSource>().Play();
                StartCoroutine("WalkStepWait", audioStepLengthRun);
            }
        }
    }

    /// <summary>
    /// Started by name from the step methods. The step length at the moment of the call fixes the
    /// interval, so a crouch change takes effect from the next step.
    /// </summary>
    IEnumerator WalkStepWait(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        step = true;
    }

    /// <summary>
    /// Maps the movement state to ActionNow. In the air the code is 6 whatever the mode. On the
    /// ground, actiontype picks the case, then crouching, firing and aiming pick the code. Aiming
    /// matters only while crouched and not firing, and upright running gives 8 whether firing or
    /// not. actiontype 6 has no case, so ActionNow keeps its previous value.
    /// </summary>
    void ActionDetective()
    {
        if (!IsGroundedDetect.Ground)
        {
            ActionNow = 6;
        }
        else
        {
            switch(actiontype)
            {
                case 0:
                    if (Crouching)
                    {
                        if (IsFire)
                        {
                            ActionNow = 53;
                        }
                        else
                        {
                            if (IsAim)
                            {
                                ActionNow = 51;
                            }
                            else
                            {
                                ActionNow = 7;
                            }

                        }
                    }
                    else
                    {
                        if (IsFire)
                        {
                            ActionNow = 55;
                        }
                        else
                        {
                            ActionNow = 1;
                        }

                    }
                    break;
                case 1:
                    if (Crouching)
                    {
                        if (IsFire)
                        {
                            ActionNow = 43;
                        }
                        else
                        {
                            if (IsAim)
                            {
                                ActionNow = 44;
                            }
                            else
                            {
                                ActionNow = 42;
                            }

                        }
                    }
                    else
                    {
                        if (IsFire)
                        {
                            ActionNow = 9;
                        }
                        else
                        {
                            ActionNow = 2;
                        }

                    }
                    break;
                case 2:
                    if (Crouching)
                    {
                        if (IsFire)
                        {
                            ActionNow = 41;
                        }
                        else
                        {
                            if (IsAim)
                            {
                                ActionNow = 39;
                            }
                            else
                            {
                                ActionNow = 38;
                            }

                        }
                    }
                    else
                    {
                        if (IsFire)
                        {
                            ActionNow = 12;
                        }
                        else
                        {
                            ActionNow = 3;
                        }
                    }
                    break;
                case 3:
                    if (Crouching)
                    {
                        if (IsFire)
                        {
                            ActionNow = 37;
                        }
                        else
                        {
                            if (IsAim)
                            {
                                ActionNow = 35;
                            }
                            else
                            {
                                ActionNow = 34;
                            }

                        }
                    }
                    else
                    {
                        if (IsFire)
                        {
                            ActionNow = 19;
                        }
                        else
                        {
                            ActionNow = 4;
                        }
                    }
                    break;
                case 4:
                    if (Crouching)
                    {
                        if (IsFire)
                        {
                            ActionNow = 47;
                        }
                        else
                        {
                            if (IsAim)
                            {
                                ActionNow = 48;
                            }
                            else
                            {
                                ActionNow = 46;
                            }

                        }
                    }
                    else
                    {
                        if (IsFire)
                        {
                            ActionNow = 22;
                        }
                        else
                        {
                            ActionNow = 5;
                        }

                    }
                    break;
                case 5:
                    if (Crouching)
                    {
                        if (IsFire)
                        {
                            ActionNow = 32;
                        }
                        else
                        {
                            if (IsAim)
                            {
                                ActionNow = 31;
                            }
                            else
                            {
                                ActionNow = 26;
                            }

                        }
                    }
                    else
                    {
                        ActionNow = 8;
                    }
                    break;
            } 
        }
    }

    /// <summary>
    /// Uses the value saved under MouseSensityData if present, otherwise keeps the Inspector value,
    /// then scales it: a stored 50 becomes 0.5, and both MouseLook axes get 2.
    /// </summary>
    void SetMouseSensityData()
    {
        StartCoroutine(Wait(0.1f));
        if(PlayerPrefs.HasKey("MouseSensityData")){
			MouseSensity = PlayerPrefs.GetFloat("MouseSensityData");
		}
		
		MouseSensity = MouseSensity / 100;
        MouseX.GetComponent<MouseLook>().sensitivityX = MouseSensity * 4;
        MouseY.GetComponent<MouseLook>().sensitivityY = MouseSensity * 4;
    }

    /// <summary>
    /// Yields for the given number of seconds and does nothing else.
    /// </summary>
    IEnumerator Wait(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
    }
}
