/*
 * Drives the match setup panel. The player picks a mode, then Go checks the login state and starts
 * a coroutine that shows progress, asks the Photon controller to start a match and polls shared
 * static flags until setup succeeds or fails. MatchOption must be set by the caller before Go (0
 * quick play, 1 by room name), and the static Mode survives the panel being reopened.
 * IsSettingUpRoom blocks both Back and Go while a room is being set up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;



public class MatchOptionPanel : MonoBehaviour {


    public Menu_UtilityFunctions menu_UnilityFunctions;

    public GameObject MultiPlayerMenu;

    public MultiplayerController_PhotonEngine photonNetworking;

    public bool Matching;

    public GameObject HowToMatch;

    /// <summary>
    /// Shown verbatim in the notification text on every polling pass once a match has been
    /// requested.
    /// </summary>
    public static string MatchingStatus = "Unknown";

    public static uint Mode = 0;

    public int MatchOption = -1; // set from other components. 0, QuickPlay, 1, Invite

    public string[] Indroduction;

    public Text Introduce;


    /// <summary>
    /// This class only ever clears IsSetUpCompleted and RoomSetUpFaild; the polling loop in
    /// StatusUpdater ends only when one of them becomes true.
    /// </summary>
    public static bool IsSetUpCompleted;

    public static bool RoomSetUpFaild;

    public static bool IsSettingUpRoom;

    public GameObject Menu3DScene;

    [Header("NotificationPanel")]
    public GameObject NotifiPanel;


    public Text NotifiMessage;

    public GameObject LoadingCircle;


    [Header("PlayWithFriend")]
    public InputField RoomNameInput;


    // Use this for initialization
    void Start()
    {


        // Entries 0 and 2 are localized here, and entry 1 keeps its inspector value, so the array
        // needs at least three entries.
        Indroduction[0] = MultiLan.AllStr[37];

        Indroduction[2] = MultiLan.AllStr[274];

        Introduce.font = MultiLan.CustomFont1[MultiLan.Lan];

        // Mode is static, so reopening the panel shows the introduction of the last chosen mode.
        Introduce.text = Indroduction[(int)Mode];


        IsSetUpCompleted = false;
        RoomSetUpFaild = false;

	    photonNetworking = MultiplayerController_PhotonEngine.multiplayerController_Photon;
	}


    public void OnBackButtonPressed()
    {
        if (IsSettingUpRoom == false)
        {
            Debug.Log("Switch to MP main menu");

            this.gameObject.SetActive(false);

            HowToMatch.SetActive(true);

            ToolBar_Back.ObjWithBackFun = MultiPlayerMenu;
        }
    }

    public void OnModeSelected(int ModeIndex)
    {
        // ModeIndex must be a valid index into Indroduction, or the next line throws.
        Mode = ((uint)ModeIndex);

        Introduce.text = Indroduction[(ModeIndex)];
    }

    public void OnGoPressed()
    {
        if (IsSettingUpRoom == false)
        {
            IsSetUpCompleted = false;
            RoomSetUpFaild = false;

            PopupAd.DisabledAd = true;

            NotifiPanel.SetActive(true);

            if (PlayFabManager.loginState == PlayFabManager.LoginState.LoggedIn || PlayFabManager.loginState == PlayFabManager.LoginState.PlayAsGuest)
            {
                // A coroutine cannot start on an inactive object, so that case reports an error
                // and closes the panel after two seconds instead.
                if (this.gameObject.activeInHierarchy == true)
                {
                    StartCoroutine(StatusUpdater(Mode));
                }
                else
                {
                    NotifiMessage.text = "Error Occured";
                    LoadingCircle.SetActive(false);
                    menu_UnilityFunctions.DisableObjAfterServeralSec(NotifiPanel, 2.0f);
                }


            }
            else
            {
                NotifiMessage.text = MultiLan.AllStr[215];//"Not Logged Into PlayFab";
                LoadingCircle.SetActive(false);
                menu_UnilityFunctions.DisableObjAfterServeralSec(NotifiPanel, 2.0f);
            }


           
        }
    }



    IEnumerator StatusUpdater(uint GameMode) 
    {

        

        //wait until lan detect is done
        yield return new WaitForSeconds(0.1f);

        // Outside the editor this loop never ends while an update is needed, which leaves the
        // panel on the version message.
        while (CheckAppVersion.NeededUpdate != 0 && Application.isEditor == false)
        {
            NotifiMessage.text = MultiLan.AllStr[41];//"Not The Newest Version";

            yield return new WaitForSeconds(0.1f);
        }

        if (MatchOption == 0)
        {
            NotifiMessage.text = MultiLan.AllStr[216];//"Matching...";
        }
        else if(MatchOption == 1)
        {
            NotifiMessage.text = MultiLan.AllStr[217];

        }


        LoadingCircle.SetActive(true);



        yield return new WaitForSeconds(0.2f);


        // Stays 1 for modes other than 0 and 2; for example, mode 2 with four team scenes passes
        // 4.
        int ModeMapNumber = 1;


        //How many map in total
        if (GameMode == 0)
        {                                                                                  //get curernt mode scene number
            ModeMapNumber = LoadScneneUtility.DeathMatchScenesStatic.Length;
        }


        if (GameMode == 2)
        {
            ModeMapNumber = LoadScneneUtility.TeamDeathMatchStatic.Length;
        }


        //start worrking
        if (MatchOption == 0)
        {

            photonNetworking.StartAMatch((int)GameMode,ModeMapNumber,null) ;
        }
        else
        if (MatchOption == 1)
        {
            string RoomName = RoomNameInput.text;


            Debug.Log("RoomName: " + RoomName);

            photonNetworking.StartAMatch((int)GameMode, ModeMapNumber, RoomName);
            
        }

        // Set only after the match request, so Back and Go are ignored until a failure clears it;
        // success leaves it set.
        IsSettingUpRoom = true;



        while (true)
        {
            NotifiMessage.text = MatchingStatus;


            if (IsSetUpCompleted == true)
            {
                LoadingCircle.SetActive(false);

                break;
            }

            if (RoomSetUpFaild == true)
            {
                PopupAd.DisabledAd = false;

                // On failure the message stays for three seconds, then the panel closes three
                // seconds later, six seconds in all.
                yield return new WaitForSeconds(3.0f);
                IsSettingUpRoom = false;
                LoadingCircle.SetActive(false);
                menu_UnilityFunctions.DisableObjAfterServeralSec(NotifiPanel, 3.0f);

                break;
            }

            yield return new WaitForSeconds(0.1f);
        }

    }

    /// <summary>
    /// Enables Menu3DScene one second after being called.
    /// </summary>
    public void ReadyToChangeScene()
    {
        StartCoroutine(EnableMenuScene());
    }


    IEnumerator EnableMenuScene()
    {
        yield return new WaitForSeconds(1.0f);
        Menu3DScene.SetActive(true);

        Debug.Log("ASDASDADADSSADDSAD");
    }
    

}
