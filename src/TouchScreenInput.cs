/*
 * Turns multi-touch input into character actions: a virtual move stick, swipe-to-look, on-screen
 * buttons and tap-to-target auto-aim. Update first walks every touch, giving each finger a role
 * code in TouchIDIndex on touch-down, driving the stick while it moves and clearing roles on
 * release. It then applies look rotation, runs one-shot actions and converts stick input into
 * MoveStatusX/Y. Results leave through public static flags and through SendMessage calls to the
 * current weapon, gear manager and special-weapon manager.
 */
using UnityEngine;

public class TouchScreenInput : MonoBehaviour
{
	
	/// <summary>
	/// Set true in Start; nothing in this class sets it back to false.
	/// </summary>
	public  static bool IsUsingMobileInput = false;
	/// <summary>
	/// Saved settings, 1 meaning on, loaded in Start; they gate double-tap rotation and tap
	/// auto-aim.
	/// </summary>
	public int IsAutoRotateConfig = 1;
	public int IsAutoAimConfig = 1;
	public Transform cameraPivot;
	
		public Vector3 AimLoc = Vector3.zero;
		private Vector3 RaycastScr = Vector3.zero;
	
		
/// <summary>
/// Permission flags checked on touch-down; SetActivitiesStatus sets all of them at once.
/// </summary>
public bool Walk = true;
	public bool Rotate = true;
	public bool AutoRotate = true;
	public bool Run = true;
	public bool Jump = true;
	public bool DoubleJump = true;
	public bool AutoAiming=true;
	public bool Fire = true;
	public bool Scoping = true;
	
	public bool ChangeWeapon = true;
	public bool ReloadMag = true;
	public bool Sniping = true;
	public bool Crouch = true;
	public bool SpecialWeapon = true;
	/// <summary>
	/// With 0, holding the aim button sends MobileAim 0 and makes that finger steer the view, and
	/// its release sends MobileAim 1; with 1, a press sends MobileAim -1 once.
	/// </summary>
	public int AimDownSightMethod = 0;
	
	public void SetActivitiesStatus(bool SetTo)
	{
		Walk = SetTo;
		Rotate = SetTo;
		AutoRotate = SetTo;
		Run = SetTo;
		Jump = SetTo;
		DoubleJump = SetTo;
		AutoAiming=SetTo;
		Fire = SetTo;
		Scoping = SetTo;
		ChangeWeapon=SetTo;
		ReloadMag=SetTo;
		Sniping=SetTo;
		Crouch=SetTo;
		SpecialWeapon=SetTo;
	}
	
	void Awake()
	{
		ResetVariables();
	}
	
	private Transform thisTransform;
	private CharacterController character;
	private Vector3 cameraVelocity;
	private Vector3 velocity;
	
	public float movementOriginX; 
	public float movementOriginY; 
	
	public GameObject GearManagerObj;
	
	public bool FreezeX = false; 
	public bool FreezeY = false; 
	
	public Vector2 ForDebug;
	
	void  Start (){
		
		IsUsingMobileInput = true;
		
		IsAutoRotateConfig = PlayerPrefs.GetInt("IsAutoRotate",1);
		IsAutoAimConfig = PlayerPrefs.GetInt("IsAutoAim",1);
		AimDownSightMethod = PlayerPrefs.GetInt("AimDownSightMethod",0);
		
		GearManagerObj= GameObject.FindGameObjectWithTag("GearManager");
		thisTransform = GetComponent<Transform>();
		character = GetComponent<CharacterController>();
		originalRotation = transform.rotation.eulerAngles.y;
		// GUITexture positions are viewport fractions, so (-1,-1) parks the pad off screen until a
		// finger lands on the stick.
		movePad.transform.position = new Vector2(-1,-1);
	
		Isjump = false;
		
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		SetSensitiveFromSave();
		RotateSpeedStatic = RotateSpeed;
		
		for(int i =0; i < TouchIDIndex.Length; i++)
		{
			TouchIDIndex[i] = -1;
		}
		
		for(int i = 0; i < LastTapTime.Length; i++)
		{
			LastTapTime[i] = -99;
		}
		
		if(SpecialWeaponManage == null)
		{
			SpecialWeaponManage = GameObject.FindGameObjectWithTag("SpecialWeaponManager");
		}
		
	}
	
	
	/// <summary>
	/// Falls back to 50 when no sensitivity was saved; RotateSpeed scales swipe deltas into degrees
	/// per second.
	/// </summary>
	private void SetSensitiveFromSave()
	{
		if(PlayerPrefs.HasKey("MouseSensityData")== true)
		{
			RotateSpeed = PlayerPrefs.GetFloat("MouseSensityData");
		}else{
			RotateSpeed = 50f;
		}
	}
	
	public void  SetSensitiveRealtime ( float  NewSensitive  ){
		RotateSpeed = NewSensitive;
	}
	
	
	public float speed = 4.0f;
	public static float RotateSpeedStatic = 0.25f;
	public static bool AutoFireEnemy=false;
	public static Vector2   rightFingerInput=new Vector2(0,0);

	public float AutoAimSpeed = 8.5f;
	
	public float[] LastTapTime = new float[10];
	/// <summary>
	/// Role per finger id: -1 none, 0 auto-aim, 10 move stick, 11 look, 2 jump, 3 fire, 12 aimed
	/// fire, 6 aim, 9 special weapon.
	/// </summary>
	public int[] TouchIDIndex = new int[10];

	/// <summary>
	/// -1 means idle; X: 0 right, 1 left; Y: 0 stick pushed up, 1 down, recomputed at the end of
	/// every Update.
	/// </summary>
	public static int MoveStatusY=-1;
	public static int MoveStatusX=-1;
	
	/// <summary>
	/// IsReload, IsWeaponImage, IsAiming, Isjump and IsSpecialWeapon are one-shot requests that
	/// Update sets in its touch loop and consumes and clears later in the same frame.
	/// </summary>
	public static bool IsRun=false;
	public static bool Isjump=false;
	public static bool IsFire=false;
	public static bool IsAiming=false;
	public static bool IsSpecialWeapon=false;
	public static bool IsReload=false;
	public static bool IsWeaponImage=false;
	
	
	
	private bool canJump = true;
	private int rightFingerID=-1, leftFingerID  = -1, AutoAimFingerID = -1,WeaponImageID=-1, RunFingerID=-1;
	private int AimFingerIndex=-1;
	
	public static float RotateScale=3;
	
	
	/// <summary>
	/// Statics outlive instances and scene loads, so Awake clears them before any touch is read.
	/// </summary>
	public void ResetVariables()
	{
		AutoFireEnemy=false;
		 rightFingerInput=new Vector2(0,0);
		 MoveStatusY=-1;
		 MoveStatusX=-1;
		 IsRun=false;
		 Isjump=false;
		 IsFire=false;
		 IsAiming=false;
		 IsSpecialWeapon=false;
		IsReload=false;
		IsWeaponImage=false;
	}
	
	public float RotateTime = 0.3f;
	
	private Ray ray;
	private RaycastHit selected;

	public Camera MainCamera;
	
	public LayerMask Masking;
	public LayerMask CancelAutofireMask;
	
	public Transform EnemyTran;
	public Vector3 RotatePos;
	public bool RotateToNew = false;
	
	public float StartRotateTime=0;
	
	public float RotateSpeed = 1.0f;
	
	public float Smothness = 0.1f; 
	/// <summary>
	/// Stick radius in pixels: a drag this long or longer gives full input.
	/// </summary>
	private int moveStickDiff =100;
	public bool LeftFingerLock = false;
	public Vector3 Temp;

	float LastTapRotateTimeAT;
	float SeensLastTapAT;
	Vector2 LastTapLoc;

	public GameObject SpecialWeaponManage;

	// GUI Textures - Make sure to create GUITextures in your scene and drag them all here
    public GUITexture moveOutline;
    public GUITexture movePad;
    public GUITexture CrouchButtom;
	public GUITexture jumpButton;	
	public GUITexture RunButton;
	public GUITexture FireButtom;
	public GUITexture MiddleFireButton;
	public GUITexture AimingButtom;
	public GUITexture SpecialWeaponButtom;
	public GUITexture Reload;
	public GUITexture WeaponImage;
	public Texture[] CrouchTexture; 
	
	Vector2 leftFingerCenter; 
	Vector2 RighFingerCenter;
	
	// Movement variables
    // Variables for mouse look functionality - Similar to MouseLook.cs script
    public float rotationX = 0;
    public float rotationY = 0;
    public float rotationYAccum = 0F;
		
	Vector2 mDiff = new Vector2(0,0); 
	
	private Vector2 leftFingerInput;
		
	float AutoFireEndTime=0;
	
	public float originalRotation;
    public  Vector3 moveDirection = Vector3.zero;

	/// <summary>
	/// Stick dead zone: an axis must exceed 0.3 of full input before MoveStatusX/Y report a
	/// direction.
	/// </summary>
	public float MoveMementStartAt = 0.3f;
	

	void  Update (){

		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				LastTapTime[touch.fingerId] = Time.time;

				// A tap whose ray hits a tagged target within 30 units locks onto it, starts
				// firing, cancels running and claims the finger with role 0, which keeps it off
				// the stick and the buttons below.
				if(AutoAiming && WeaponManager.IsAiming==false )   
				{
					if(IsAutoAimConfig == 1)
					{
						ray = MainCamera.ScreenPointToRay(touch.position);
						   if (Physics.Raycast(ray, out selected,30,Masking))
		    				{				
								 if(selected.transform.tag == "Active" || selected.transform.tag == "Enemy" || selected.transform.tag == "BotDetected")
								{
									EnemyTran=selected.transform;
									AutoFireEnemy=true;	
									
									AutoAimFingerID = touch.fingerId;
									rightFingerID=-1;
								
									IsFire =true;
									
									if(IsRun==true)
									{
										IsRun=false;
										RunFingerID=-1;
									}
									TouchIDIndex[touch.fingerId] = 0;
									rightFingerInput=new Vector2(0,0);
								}
		    				}
					}
				}
				
				// The stick recenters on each new touch inside its outline: leftFingerCenter
				// becomes the origin and the pad jumps there in viewport units.
				if (Walk&&moveOutline.HitTest(touch.position) && TouchIDIndex[touch.fingerId] != 0)
                {
					leftFingerID=touch.fingerId;
	                leftFingerCenter = touch.position;
					Temp = movePad.transform.position;
					Temp.x = touch.position.x / Screen.width;
					Temp.y = touch.position.y / Screen.height;
					movePad.transform.position = Temp;
					TouchIDIndex[touch.fingerId] = 10;
                } else if(Rotate && AutoFireEnemy==false &&  rightFingerID==-1) 
				{
					// Any other touch becomes the look finger while none is held, unless it starts
					// on the run or weapon-image button; with Run disabled it is taken even there.
					if (RunButton.HitTest(touch.position) == false && WeaponImage.HitTest(touch.position) == false) {
						RighFingerCenter = touch.position;
						rightFingerID=touch.fingerId;
						TouchIDIndex[touch.fingerId] = 11;
					} else if(Run == false)
					{
						RighFingerCenter = touch.position;
						rightFingerID=touch.fingerId;
						TouchIDIndex[touch.fingerId] = 11;
					}
				}
				
				// Each button test is independent, so a touch over overlapping buttons triggers
				// them all and the last matching role code wins.
				if(TouchIDIndex[touch.fingerId] != 0)
				{

					if(Jump && jumpButton.HitTest(touch.position)) 
					{
						Isjump=true;
						TouchIDIndex[touch.fingerId] = 2;
					}
					#region FireButton
					if(Fire && FireButtom.HitTest(touch.position)) 
					{
						IsFire=true;
						if(IsRun==true&&IsGroundedDetect.Ground)
						{
							IsRun=false;
							RunFingerID=-1;
						}
						TouchIDIndex[touch.fingerId] = 3;
					}
					
					// The middle fire button works only while aiming and not running.
					if(Fire&&WeaponManager.IsAiming && MiddleFireButton.HitTest(touch.position)&&!IsRun) 
					{
						IsFire=true;
						TouchIDIndex[touch.fingerId] = 12;
					}
					#endregion
					
						
					if(Scoping && AimingButtom.HitTest(touch.position)) 
					{
						
						
						
						if(AimDownSightMethod==0)
						{
							RighFingerCenter = touch.position;
							rightFingerID=touch.fingerId;
							WeaponManager.CurrentGear.SendMessage("MobileAim",0, SendMessageOptions.DontRequireReceiver);
						}
						else if(AimDownSightMethod==1)
						{
							IsAiming=true;
						}
						TouchIDIndex[touch.fingerId] = 6;
						AimFingerIndex = touch.fingerId;						
					}
					
					// Running is accepted only while MoveStatusY is not 0, and RunFingerID records
					// which release ends it.
					if(Run &&RunButton.HitTest(touch.position) && MoveStatusY!=0) 
					{
						IsRun=true;
						RunFingerID=touch.fingerId;
					}
					if(ChangeWeapon || ReloadMag)
					{
						if(WeaponImage.HitTest(touch.position))
						{
							WeaponImageID=touch.fingerId;
						}
					}
					if(SpecialWeapon && SpecialWeaponButtom.HitTest(touch.position) == true)
					{
						IsSpecialWeapon = true;
						TouchIDIndex[touch.fingerId] = 9;
					}
					// Each press flips crouching and shows CrouchTexture[1] when crouched, [0]
					// otherwise.
					if(Crouch && CrouchButtom.HitTest(touch.position))
					{
						LWCharacterController Controller = gameObject.GetComponent<LWCharacterController>();
						Controller.Crouching = !Controller.Crouching;
						CrouchButtom.texture = CrouchTexture[Controller.Crouching ? 1 : 0];
					}
				}
			}	
			else if (touch.phase == TouchPhase.Moved)
            {
				if (leftFingerID==touch.fingerId )
                {
							// Distance is the drag as a percentage of moveStickDiff, capped at
							// 100. Example: a 50 px drag right gives Distance 50 and input (0.5,
							// 0); a 250 px drag caps at 100, giving (1, 0) with the pad drawn 100
							// px from the center.
							mDiff = touch.position - leftFingerCenter;
							float Distance = mDiff.magnitude * 100 / moveStickDiff;
		   					if(Distance > 100)Distance = 100;
							
							leftFingerInput	= mDiff.normalized * Distance / 100f;
						
							Temp = movePad.transform.position;
							Temp.x = leftFingerCenter.x / Screen.width + (mDiff.normalized.x * Distance / 100f * moveStickDiff / Screen.width);
							Temp.y = leftFingerCenter.y / Screen.height + (mDiff.normalized.y * Distance / 100f * moveStickDiff / Screen.height );
							movePad.transform.position = Temp;
					
                } 
            }
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
				if (touch.fingerId == leftFingerID)
                {
                    movePad.transform.position = new Vector2(-1,-1);
                    leftFingerID = -1;
					leftFingerInput.Set(0,0);
					LeftFingerLock = false;
                }
				
				// With method 0, releasing the aim finger ends aiming with MobileAim 1.
				if(touch.fingerId==AimFingerIndex)
				{
					if(AimDownSightMethod==0)
					{
						AimFingerIndex=-1;
						WeaponManager.CurrentGear.SendMessage("MobileAim",1, SendMessageOptions.DontRequireReceiver);
					}
				}
				
				// A tap under 0.15 s by a look finger counts toward a double tap;
				// LastTapRotateTimeAT and LastTapLoc hold the previous such tap.
				if(IsAutoRotateConfig == 1 &&Time.time - LastTapTime[touch.fingerId] < 0.15f && TouchIDIndex[touch.fingerId] == 11 && AutoRotate == true)
					{
						// Time.time - LastTapRotateTimeAT < 0.5f can make 2 tap each Function is true
						if(Time.time - LastTapRotateTimeAT < 0.5f  && Vector2.Distance(LastTapLoc, touch.position) < 100f)
						{
							RotateToNew = true;
							StartRotateTime = Time.time;
							// The target is the world point under the tap at the far clip plane,
							// so the view turns toward the tapped direction.
							RotatePos = MainCamera.ScreenToWorldPoint(new Vector3( touch.position.x, touch.position.y, MainCamera.farClipPlane) );
						}
						
						LastTapRotateTimeAT = Time.time;
						LastTapLoc = touch.position;
					}
				
				if (touch.fingerId == rightFingerID)
                {
                    rightFingerID = -1;
                    rightFingerInput.Set(0,0);
                }
				
				 if(touch.fingerId == RunFingerID && IsRun == true)
				 {
					// Letting go of run blocks running again until RunCalmTime seconds have
					// passed.
					gameObject.GetComponent<LWCharacterController>().RunAllowTime = Time.time + gameObject.GetComponent<LWCharacterController>().RunCalmTime;
					 IsRun=false;
					 RunFingerID=-1;
				 }

				if(TouchIDIndex[touch.fingerId] == 3 || TouchIDIndex[touch.fingerId] == 12)
				{
					IsFire =false;
					TouchIDIndex[touch.fingerId] = -1;
				}
				// Releasing the auto-aim finger stops firing and starts a smooth turn toward a
				// point 5 units ahead.
				if(touch.fingerId == AutoAimFingerID)
				{
					AutoFireEnemy=false;

					RotateToNew = true;
					StartRotateTime = Time.time;
					
					AutoFireEndTime=Time.time;
					RotatePos=transform.position+ transform.forward*5;
					
						AutoAimFingerID = -1;
					
					TouchIDIndex[touch.fingerId] = -1;
					IsFire =false;
				}
				
				// Released still over the weapon image, it reloads when ReloadMag allows;
				// otherwise it requests a weapon change when ChangeWeapon allows.
				if(WeaponImageID==touch.fingerId)
				{
					if(ReloadMag && WeaponImage.HitTest(touch.position))
					{
						 IsReload=true;
					}
					else if(ChangeWeapon) 
					{
						IsWeaponImage=true;
					}
						WeaponImageID=-1;
				}
			}
			
			// Runs for every phase, so the look finger's per-frame deltaPosition drives rotation;
			// a stationary finger gives zero delta.
			if (touch.fingerId == rightFingerID)
			{
				rightFingerInput = touch.deltaPosition;
			}
		}



		
		
		// Aiming multiplies look speed by RotateScale. Example: a 10 px swipe at RotateSpeed 50
		// gives rotationX 500, turning 10 degrees in a 0.02 s frame, or 30 while aiming with
		// RotateScale 3.
		if(WeaponManager.IsAiming)
		{
			rotationX = rightFingerInput.x * RotateSpeed * RotateScale; 
        	rotationY = rightFingerInput.y * RotateSpeed* RotateScale;
		}
		else
		{
			rotationX = rightFingerInput.x * RotateSpeed* 1; 
        	rotationY = rightFingerInput.y * RotateSpeed* 1;
		}
		
		
			  if(AutoFireEnemy)
			  {
				  // A missing target counts as infinitely far, so the range check drops auto-fire
				  // before the raycast reads EnemyTran.
				  float Dis=EnemyTran==null ? Mathf.Infinity : Vector3.Distance(EnemyTran.position,gameObject.transform.position);
				  
				// Auto-fire drops if the enemy is gone or beyond 30 units, a weapon switch is pending,
				// or CancelAutofireMask blocks the line of sight.
				if(Dis>30|| IsWeaponImage==true ||   Physics.Raycast( transform.position, EnemyTran.position - transform.position, Dis,CancelAutofireMask))
				{
					// Dropping auto-fire frees its finger and starts the same turn as a release.
					TouchIDIndex[AutoAimFingerID] = -1;
										AutoAimFingerID = -1;
					
					IsFire=false;
					AutoFireEnemy=false;
					
					RotateToNew = true;
					AutoFireEndTime=Time.time;
					StartRotateTime = Time.time;
					RotatePos=transform.position+ transform.forward*5;	

				}
				
			  }
			  
		
		
		if(AutoFireEnemy)
			{
			
			// The two offsets lower the aim direction's y by 0.37 in total (+0.36, then -0.73).
			Vector3 TargetLook=EnemyTran.position;
			
			TargetLook.y+=0.36f;
				
			Vector3 RotPos = TargetLook-transform.position;
			RotPos.y-=0.73f;
				
			Quaternion QTrgt = Quaternion.LookRotation(RotPos);
			cameraPivot.rotation = Quaternion.Slerp(cameraPivot.rotation, QTrgt, Time.deltaTime * AutoAimSpeed);
			
			// localEulerAngles.x lies in 0 to 360, so values above 270 are upward pitch and get
			// unwrapped: 350 gives rotationYAccum 10 and 20 gives -20, the sign manual look uses.
			if(cameraPivot.localEulerAngles.x>270 && cameraPivot.localEulerAngles.x<360) rotationYAccum = -(cameraPivot.localEulerAngles.x-360);
            else rotationYAccum = -(cameraPivot.localEulerAngles.x);
			
			RotPos=EnemyTran.position-transform.position;
			RotPos.y=0;
			
			Quaternion PRot = Quaternion.LookRotation(RotPos);
			transform.rotation = Quaternion.Slerp(transform.rotation, PRot, Time.deltaTime * AutoAimSpeed);
		}
			
			else if(RotateToNew && AutoFireEnemy==false && WeaponManager.IsAiming==false)
			{
				// For RotateTime seconds after auto-fire ends, the target follows the body's
				// current forward, so the camera levels out without turning the body.
				if(Time.time < RotateTime + AutoFireEndTime)
				{
					RotatePos = transform.position + transform.forward * 5;
				}
				
				Vector3 RotPos = RotatePos - transform.position;
				Quaternion RotCam = Quaternion.LookRotation(RotPos);
				
				cameraPivot.rotation = Quaternion.Slerp(cameraPivot.rotation, RotCam, Time.deltaTime * 8f);

				if(cameraPivot.localEulerAngles.x > 270 && cameraPivot.localEulerAngles.x < 360) rotationYAccum = -(cameraPivot.localEulerAngles.x-360);
            	else rotationYAccum = -(cameraPivot.localEulerAngles.x);
	
				RotPos = RotatePos - transform.position;
				RotPos.y = 0;
				Quaternion RotMain = Quaternion.LookRotation(RotPos);

				transform.rotation = Quaternion.Slerp(transform.rotation, RotMain, Time.deltaTime * 8f);
		
				// The turn ends once body and camera are both within 1.2 degrees of their targets,
				// handing control back to manual look.
				if(Quaternion.Angle(transform.rotation,RotMain) < 1.2f && Quaternion.Angle(cameraPivot.rotation,RotCam) < 1.2f)
				{
					RotateToNew = false;
				}
			}
		
		else if(RotateToNew==false && AutoFireEnemy==false)
			{
				// Yaw turns the body; pitch accumulates at 0.6 times that scale, is clamped to ±80
				// degrees and is applied negated to the camera pivot.
				transform.Rotate(new Vector3(0,rotationX,0) * Time.deltaTime);
            	
			       //    Generator Camera Up Down Rotation
			       rotationYAccum+= rotationY *Time.deltaTime*0.6F;
			     		
			     		
			     rotationYAccum = Mathf.Clamp(rotationYAccum, -80, 80);
			     	
			        	cameraPivot.localEulerAngles = new Vector3(-rotationYAccum, cameraPivot.localEulerAngles.y, cameraPivot.localEulerAngles.z);
			}
		
		
		

			if(IsReload == true)
			{
				IsReload = false;
				WeaponManager.CurrentGear.SendMessage("MobileReload");
			}

			if(IsWeaponImage == true)
			{
				IsWeaponImage = false;
				GearManagerObj.SendMessage("MobileChangeWeapon");
				WeaponImage.gameObject.GetComponent<WeaponImageChangeColor>().TempBeRed();
			}

			if(IsAiming == true)
			{
				IsAiming = false;
				WeaponManager.CurrentGear.SendMessage("MobileAim",-1, SendMessageOptions.DontRequireReceiver);

			}
		
		
		if(Isjump==true)
		{
			gameObject.GetComponent<LWCharacterController>().MobileJump();
			
			Isjump=false;
		}
		
		if(IsSpecialWeapon == true)
		{
			SpecialWeaponManage.SendMessage("SpecialWeaponActivated", SendMessageOptions.DontRequireReceiver);
			IsSpecialWeapon = false;
		}
		
		
		// Example with the 0.3 dead zone: input (0.5, -0.2) gives MoveStatusX 0 and MoveStatusY
		// -1; (-0.4, -0.6) gives 1 and 1.
		if(leftFingerInput.x > MoveMementStartAt)
        {
        	 MoveStatusX=0;       
        }
		else if(leftFingerInput.x < -MoveMementStartAt)
        {
            MoveStatusX=1;     
       	}
        else
        {
             MoveStatusX=-1; 
		}
		
		if(leftFingerInput.y > MoveMementStartAt)
        {
			// While running, an upward push leaves MoveStatusY at its previous value.
			if(IsRun == false)
			{
        	 MoveStatusY=0;  
			}
        }
        else if(leftFingerInput.y < -MoveMementStartAt)
        {
             MoveStatusY=1;     
       	}
        else
        {
             MoveStatusY=-1; 
		}

	}
}
