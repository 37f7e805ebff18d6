/*
 * Runs the in-game pause menu with immediate-mode GUI. Escape toggles the static control flag,
 * which unlocks the cursor; on mobile it also hides the touch buttons and disables
 * TouchScreenInput. OnGUI draws buttons only while control is set: exit confirmation, settings, an
 * SBool toggle and resume. ExitGame answers the confirmation by leaving the network room or
 * loading MainMenu. Mouse sensitivity is loaded from PlayerPrefs in Start and saved from the
 * settings window.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGamePausedMenu : MonoBehaviour {
    private float baseW = 1024f;
    private float baseH = 768f;

    private Vector2 scale;
    public AudioClip buttonclick;
    public GameObject Player;
    public GameObject NetManager;
    /// <summary>
    /// Static, so the pause state, the settings toggle and SBool are shared by every instance and
    /// kept across scene loads.
    /// </summary>
    public static bool control = false;
    public static bool Setting;
    public GUISkin SkinUsed;
    public static bool SBool;
    /// <summary>
    /// The field initializer reads SBool once when the component is created, so the label matches
    /// the static value carried over from earlier.
    /// </summary>
    private string SBStr=MultiLan.AllStr[SBool ? 120 : 121];
    public bool WaitMatchPractice;
    public GameObject ExitComfirmPanel;
    public bool MiniMap = true;
	public bool IsUsingNetWork = true;

    public GameObject TouchScreenButtom;
    public GameObject ControlCustomize;
    public float MouseSensity;
    public GameObject ControllerScript;

    public GameObject MiniMapObj;

    // Use this for initialization
    void Start ()
    {
        SkinUsed.font = MultiLan.GeneralFont[MultiLan.Lan];

        // Scale is relative to a 1024x768 layout, and OnGUI applies it so the fixed Rects stretch
        // with the screen.
        scale.x = Screen.width / baseW;
        scale.y = Screen.height / baseH;

        // Starts unpaused, with normal time scale and a locked cursor, whatever state the statics
        // were left in.
        control = false;
        Time.timeScale = 1f;
        Screen.lockCursor = true;
        NetManager = GameObject.FindGameObjectWithTag("NetWorkManager");

        //local save
        if (PlayerPrefs.HasKey("MouseSensityData"))
        {
            MouseSensity = PlayerPrefs.GetFloat("MouseSensityData");
        }
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update ()
    {
        if (Input.GetKeyUp("escape"))
        {
            if (control == false)
            {
                Screen.lockCursor = false;

                if (TouchScreenInput.IsUsingMobileInput)
                {
                    TouchScreenButtom.SetActive(false);
                }

                control = true;

                if (TouchScreenInput.IsUsingMobileInput)
                {
                    Player.GetComponent<TouchScreenInput>().enabled = false;
                }
            }
            else
            {
                Screen.lockCursor = true;


                if (TouchScreenInput.IsUsingMobileInput)
                {
                    TouchScreenButtom.SetActive(true);
                }

                control = false;
                Time.timeScale = 1f;


                if (TouchScreenInput.IsUsingMobileInput)
                {
                    Player.GetComponent<TouchScreenInput>().enabled = true;
                }

				//close window while exit menu is closed
				ExitComfirmPanel.SetActive(false);
            }
        }

        

       
    }

    public void ExitGame(int IsExit)
	{
		// Any value other than 1 counts as cancel and only hides the confirmation; the click sound
		// plays in both cases.
		if (IsExit == 1) {
			if (IsUsingNetWork) {
				NetManager.GetComponent<InGameController>().LeaveRoom();
			} else {
				SceneManager.LoadScene ("MainMenu");
			}
		} else {
			ExitComfirmPanel.SetActive(false);
		}

        GetComponent<AudioSource>().PlayOneShot(buttonclick);
    }
		
    void OnGUI()
    {
        GUI.skin = SkinUsed;
        GUIUtility.ScaleAroundPivot(scale, Vector2.zero);

        if (control == true)
        {
			if (GUI.Button(new Rect(10, 10, 200, 100), MultiLan.AllStr[117] ))
            {
				ExitComfirmPanel.SetActive(true);
				GetComponent<AudioSource>().PlayOneShot(buttonclick);
            }

            if (GUI.Button(new Rect(220, 10, 200, 100), MultiLan.AllStr[118]))
            {
                Screen.lockCursor = false;
                Setting = !Setting;
            }

			if (GUI.Button(new Rect(430, 10, 300, 100), MultiLan.AllStr[119] + SBStr)) {
                SBool = !SBool;
                if (SBool == true)
                {
					SBStr = MultiLan.AllStr [120];
                }
                else
                {
					SBStr = MultiLan.AllStr [121];
                }
            }

			// Resume mirrors the Escape close path, except for the cursor order.
			if (GUI.Button(new Rect(740, 10, 200, 100), MultiLan.AllStr[122] ))
            {
                if (TouchScreenInput.IsUsingMobileInput)
                {
                    TouchScreenButtom.SetActive(true);
                }

                control = false;
                Time.timeScale = 1f;


                if (TouchScreenInput.IsUsingMobileInput)
                {
                    Player.GetComponent<TouchScreenInput>().enabled = true;
                }

                Screen.lockCursor = true;
                ExitComfirmPanel.SetActive(false);
            }

            if (Setting == true)
            {
				GUI.Window(3, new Rect(330, 130, 600, 300), SettingWindow, MultiLan.AllStr[123] );
            }

        }
    }

    void SettingWindow(int windowID)
    {

		GUI.Label(new Rect(20, 200, 250, 30), MultiLan.AllStr[124] );

        // The slider edits MouseSensity in memory over a range of 0 to 100; nothing is saved until
        // the save button is pressed.
        MouseSensity = GUI.HorizontalSlider(new Rect(30, 240, 500, 30), MouseSensity, 0, 100);

        if (GUI.Button(new Rect(30, 50, 250, 75), MultiLan.AllStr[221] ))
        {
            ControlCustomize.SetActive(true);
            TouchScreenButtom.SetActive(true);
            ControlCustomize.SendMessage("SetButtomSetted", true);
            // Deactivating this object stops OnGUI and Update, so the menu stays hidden until
            // something reactivates it.
            this.gameObject.SetActive(false);
        }

        if (GUI.Button(new Rect(400, 100, 150, 75), MultiLan.AllStr[125] ))
        {
            // Saves under the same key Start reads, then asks ControllerScript to reload through
            // SendMessage.
            PlayerPrefs.SetFloat("MouseSensityData", MouseSensity);
            ControllerScript.SendMessage("SetSensitiveFromSave");
        }
    }

}
