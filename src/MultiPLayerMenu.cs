/*
 * Routes the multiplayer menu between its panels and sets the back-button target in ToolBar_Back
 * each time. The quick match and invite entries reuse one MatchOptionPanel with different
 * MatchOption values.
 */
using UnityEngine;

public class MultiPLayerMenu : MonoBehaviour {

    public GameObject MainMenu;

    public GameObject HowToMatch;

    public GameObject QuickMatchPanel;

    public GameObject MinPlayerGroup;

    public GameObject StartLAN;


    public GameObject LANObj;


	public void StartQuickMatching()
    {
        HowToMatch.SetActive(false);

        QuickMatchPanel.SetActive(true);

        MinPlayerGroup.SetActive(false);

        QuickMatchPanel.GetComponent<MatchOptionPanel>().MatchOption = 0;
        // Quick match keeps the last static Mode, while the invite path always resets to mode 0.
        QuickMatchPanel.GetComponent<MatchOptionPanel>().OnModeSelected((int)MatchOptionPanel.Mode);

        ToolBar_Back.ObjWithBackFun = QuickMatchPanel;
    }

    public void StartInviteFriend()
    {
        HowToMatch.SetActive(false);

        QuickMatchPanel.SetActive(true);

        MinPlayerGroup.SetActive(true);

        QuickMatchPanel.GetComponent<MatchOptionPanel>().MatchOption = 1;
        QuickMatchPanel.GetComponent<MatchOptionPanel>().OnModeSelected(0);

        ToolBar_Back.ObjWithBackFun = QuickMatchPanel;


    }

    public void OnBackButtonPressed()
    {

        // Leaving the multiplayer menu drops any Photon connection that is not already
        // disconnected.
        if (PhotonNetwork.connectionState != ConnectionState.Disconnected)
        {
            PhotonNetwork.Disconnect();
        }

        

        SmoothCameraTransform.status = 0;

        this.gameObject.SetActive(false);

        MainMenu.SetActive(true);

        ToolBar_Back.ToolBarObj.SetActive(false);
    }

    public void StartLANMultiPlayer()
    {
        StartLAN.SetActive(true);

        HowToMatch.SetActive(false);

        ToolBar_Back.ObjWithBackFun = LANObj;

    }
}
