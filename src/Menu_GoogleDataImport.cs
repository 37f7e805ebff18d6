using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PlayFab.ClientModels;
using PlayFab;

#if !UNITY_EDITOR && UNITY_ANDROID
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
#endif
public class Menu_GoogleDataImport : MonoBehaviour {
    public GoogleLoginManager googleLoginManager;
    public Xpmanager xpManager;
    public PlayFabManager playFabManager;

    [Header("UI")]
    public GameObject ImportButton;
    public GameObject Window_TransportData;
    public Text ProcessWindowText;
    public GameObject ConfirmWindow;


    //default value = -1 , success = 1 , fail = 0
    private int IsTransferSuccess = -1;

    void OnEnable()
    {
        Window_TransportData.SetActive(false);
        ConfirmWindow.SetActive(false);

        if (PlayFabManager.loginState != PlayFabManager.LoginState.LoggedIn || PlayFabManager.IsInheritFromGoogle || Application.platform != RuntimePlatform.Android)
        {
            ImportButton.SetActive(false);
        }
        else
        {
            ImportButton.SetActive(true);
        }
    }

    //Load cloud data from Google, and check loaded data availble
    public void LaunchDataTransferProcess() {
        Window_TransportData.SetActive(true);

        googleLoginManager.GPGSLogin_DownloadData();

        StartCoroutine(DataLoadingStatus());
    }

    IEnumerator DataLoadingStatus() {
        ConfirmWindow.SetActive(false);
		ProcessWindowText.text = "Gold: loading, Level: loading";
        while (GoogleLoginManager.LoadedGPGSExp == -1 || GoogleLoginManager.LoadedGPGSGold == -1) {
            yield return new WaitForSeconds(1f);
        }
        ProcessWindowText.text = "Gold: " + GoogleLoginManager.LoadedGPGSGold + ", " + "Level: " + xpManager.LevelCaculator(GoogleLoginManager.LoadedGPGSExp);
        ConfirmWindow.SetActive(true);
    }

    //launched by button, Is wanna trasnfer data, if not, abort entire proccess. if that, really transferdata.
    public void IsTransferData(bool Istrasnfer) {
        IsTransferSuccess = -1;
        if (Istrasnfer) {
            var newData = new UpdateUserDataRequest() {
                Data = new Dictionary<string, string>() {
                    {"IsInher_G", "yes" },
                    {"Exp", "" + GoogleLoginManager.LoadedGPGSExp},
                    {"Gold", "" + GoogleLoginManager.LoadedGPGSGold}
                }
            };
            PlayFabClientAPI.UpdateUserData(newData, result => {
                IsTransferSuccess = 1;
                Debug.Log("Successfully updated user data");
            }, error => {
                IsTransferSuccess = 0;
                Debug.Log("Got error setting user data Ancestor to Arthur");
                Debug.Log(error.ErrorDetails);

            });

            StartCoroutine(DataTrasnferStatus());
        } else {
            Window_TransportData.SetActive(false);
        }

    }

    //check for job done
    IEnumerator DataTrasnferStatus() {
        while (IsTransferSuccess == -1) {
            yield return new WaitForSeconds(0.5f);
        }
        if (IsTransferSuccess == 1) {
            ProcessWindowText.text = "Data Transfer Success";

            //load seperated file to load data bypass cache issue
            playFabManager.DownloadData_AfterLogin();
            ImportButton.SetActive(false);
        } else {
            ProcessWindowText.text = "Data Transfer Failed";
        }
        yield return new WaitForSeconds(5f);
        Window_TransportData.SetActive(false);
    }
}
