/*
 * Shows menu ads on a timer and pays coins for finished rewarded videos. From the second load
 * recorded in PlayerPrefs, Start schedules ShowAnAd every 3 seconds after a 5-second delay.
 * ShowAnAd acts only once the static NextShowTime has passed. It then pushes NextShowTime
 * ShowFrequency seconds ahead and rolls which ad to try. The video and rewarded paths fall back to
 * plainer ads when theirs is not ready.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class PopupAd : MonoBehaviour {


	public static bool DisabledAd;
	public float ShowFrequency= 540f;
	private static float NextShowTime= 15f;
	static int MenuLoadedTime;

	public GameObject Menu;
    public CoinsManager CloudSave;

	int LoadedTime;

	void Start() {
		// Only the first menu load of the session shifts NextShowTime by the current time, so
		// later loads keep the shared schedule.
		if(MenuLoadedTime==0)
			NextShowTime+= Time.time;
		MenuLoadedTime++;

		if(CloudSave==null)
        {
            if (GameObject.FindGameObjectWithTag("PlayfabManager") != null)
            {
                CloudSave = GameObject.FindGameObjectWithTag("PlayfabManager").GetComponent<CoinsManager>();
            }
            else
                Debug.LogError("Unable to find CoinsManager");
        }


		DisabledAd= false;
		LoadedTime = PlayerPrefs.GetInt("MenuLoadedTime", 0);
		LoadedTime++;

		PlayerPrefs.SetInt("MenuLoadedTime", LoadedTime);

		if (LoadedTime >= 2)
			InvokeRepeating("ShowAnAd" , 5f , 3f);

	}

	void ShowAnAd(){

		if(Time.time>(NextShowTime) && !DisabledAd){
			NextShowTime=Time.time + ShowFrequency;
			int adRoll = UnityEngine.Random.Range(0 , 10);
            // A roll of 0 or 1, or any load count divisible by 8, tries rewarded; 2 to 8 tries
            // video; 9 goes straight to an interstitial. For example, LoadedTime 16 always tries
            // rewarded.
            if (adRoll < 2 || (LoadedTime % 8 == 0))
            {
                ShowRewardedAd();
            }
            else if(adRoll>=2 && adRoll != 9)
            {
                ShowVideoAd();
            }
            else
            {
                ShowRegularAds();
            }

        }
	}




	public void ShowRegularAds(){
		if(Menu.activeInHierarchy){
			Chartboost.showInterstitial(CBLocation.HomeScreen);
			Chartboost.cacheInterstitial(CBLocation.HomeScreen);
		}
	}

	public void ShowVideoAd(){

		if(Advertisement.IsReady("video") && Menu.activeInHierarchy)
			Advertisement.Show("video");
		else
			ShowRegularAds();
	}

	public void ShowRewardedAd(){
        Debug.Log("Rewarded invoked");
        // Rewarded also needs more than two stored loads and a logged-in or skipped login;
        // otherwise it falls back to ShowVideoAd.
        if (Advertisement.IsReady("rewardedVideo") && Menu.activeInHierarchy && LoadedTime > 2)
        {
            if (PlayFabManager.loginState == PlayFabManager.LoginState.LoggedIn || PlayFabManager.loginState == PlayFabManager.LoginState.SkipLogIn)
            {
                Debug.Log("Rewarded invoked Is Ready");
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
                return;
            }
        }
        if (Menu.activeInHierarchy)
        {
            ShowVideoAd();
        }
	}



	private void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
                // Only a finished view adds the 5 coins.
                CloudSave.AddCoins(5);
                break;
		case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
            case ShowResult.Failed:
                    Debug.LogError("The ad failed to be shown.");
			break;
	        }
        }
}
