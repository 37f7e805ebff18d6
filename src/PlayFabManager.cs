/*
 * Handles sign-in to the PlayFab backend for the main menu: registering, logging in by username,
 * email or device ID, auto-login from stored preferences, and skipping login. Every successful
 * sign-in ends in DownloadData_AfterLogin, which copies user data into static fields and only then
 * notifies mainMenuGUIControl; new accounts first have default data written by
 * SetData_FirstRegister. The login state and player values are static, so they outlive this
 * component and any scene reload.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;

public class PlayFabManager : MonoBehaviour
{

	public enum LoginState
	{
		BeforeLogin,
		LoggedIn,
		PlayAsGuest,
		SkipLogIn
	}
	public string PlayFabId_Manager;
	/// <summary>
	/// Static so Start can tell on a later load that a login already happened and skip auto-login.
	/// </summary>
	public static LoginState loginState = LoginState.BeforeLogin;
	public static string UserName;
	/// <summary>
	/// Stays -1, like GoldBars, until DownloadData_AfterLogin finds the matching key in the user
	/// data.
	/// </summary>
	public static int Exp =-1;
	public static int GoldBars =-1;
	public static bool IsInheritFromGoogle;
	[Header ("Register Input")]
	public InputField Email_Reg;
	public InputField Username_Reg;
	public InputField Password_Reg;
	[Header ("Login Input")]
	public InputField UsernameOrEmail_Login;
	public InputField Password_Login;
	[Header ("Other UI")]
	public Text ErrorMessageBox;
	public Toggle AutoLoginToggle;

	[Header ("GUIStatusController")]
	public MainMenuGUIControl mainMenuGUIControl;

	void Start ()
	{
		// The title ID is set before any PlayFabClientAPI call, including the auto-login just
		// below.
		PlayFabSettings.TitleId = "YOUR_TITLE_ID";
		if (loginState == LoginState.BeforeLogin)
		{
			AutoLogin ();
		}

	}

	public void OnRegisterButtonClicked ()
	{
		Register (Email_Reg.text, Username_Reg.text, Password_Reg.text);
	}

	void Register (string EmailGet, string UserNameGet, string PasswordGet)
	{
		var request = new RegisterPlayFabUserRequest
		{
			Username = UserNameGet,
			Email = EmailGet,
			Password = PasswordGet
		};
		// On success the new account gets default data, which is then read back into the statics
		// before the menu is told that login succeeded.
		PlayFabClientAPI.RegisterPlayFabUser (request, result => {
			PlayFabId_Manager = result.PlayFabId;
			ErrorMessageBox.text = string.Empty;
			loginState = LoginState.LoggedIn;
			SetData_FirstRegister (UserNameGet);
			Debug.Log ("I guess we have created an account successfully");
		
		}, error => {
			Debug.Log ("Failed to Create an Account. " + error.ErrorMessage);

			// The error enum is compared through its int value; codes without a case show their
			// number in the message box.
			switch ((int)error.Error)
			{
			case (int)PlayFabErrorCode.EmailAddressNotAvailable:
				Debug.LogError ("EmailAddressNotAvailable");
				ErrorMessageBox.text = "Email address not available";
				break;
			case (int)PlayFabErrorCode.InvalidEmailAddress:
				Debug.LogError ("InvalidEmailAddress");
				ErrorMessageBox.text = "Invalid email address";
				break;
			default:
				Debug.Log ("Unknown Error,Error Code: " + (int)error.Error);
				ErrorMessageBox.text = "Unknown error,error code: " + (int)error.Error;
				break;

			}
		});
	}

	public void OnLoginButtonClicked ()
	{

		string UsernameOrEmail = UsernameOrEmail_Login.text;
		string Password = Password_Login.text;

		// The credentials are stored before the login call, so they are saved even if that login
		// fails.
		if (AutoLoginToggle.isOn == true)
		{//Save this log in to playerprefs
			PlayerPrefs.SetString ("NotUserName", UsernameOrEmail);
			PlayerPrefs.SetString ("NotPassword", Password);
		}

		if (IsNameOrEmail (UsernameOrEmail) == 0)
		{
			Login_UserName (UsernameOrEmail, Password);
		} else
		{
			Login_EmailAddress (UsernameOrEmail, Password);
		}
	}

	void Login_UserName (string UsetnameGat, string PasswordGet)
	{


		var request = new LoginWithPlayFabRequest ()
		{
			Username = UsetnameGat,
			Password = PasswordGet
		};
		// The login state is set at once, but mainMenuGUIControl is only notified after the user
		// data download succeeds.
		PlayFabClientAPI.LoginWithPlayFab (request, result => {
			PlayFabId_Manager = result.PlayFabId;
			Debug.Log ("Login Succes with Username(Maybe)");
			loginState = LoginState.LoggedIn;
			ErrorMessageBox.text = string.Empty;
			DownloadData_AfterLogin ();
		
		}, error => {
			Debug.Log ("Can't Login With Username :" + error.ErrorMessage);

			switch ((int)error.Error)
			{
			case (int)PlayFabErrorCode.AccountNotFound:
				Debug.LogError ("AccountNotFound");
				ErrorMessageBox.text = "Account not found";
				break;
			case (int)PlayFabErrorCode.AccountBanned:
				Debug.LogError ("AccountBanned");
				ErrorMessageBox.text = "Account banned";
				break;
			case (int)PlayFabErrorCode.InvalidUsernameOrPassword:
				Debug.LogError ("InvalidUsernameOrPassword");
				ErrorMessageBox.text = "Invalid username or password";
				break;
			default:
				Debug.Log ("Unknown Error,Error Code: " + (int)error.Error);
				ErrorMessageBox.text = "Unknown error, error code: " + (int)error.Error;
				break;
			}
		});

	}

	/// <summary>
	/// Same flow as Login_UserName, with a smaller set of mapped error codes.
	/// </summary>
	void Login_EmailAddress (string EmailGet, string PasswordGet)
	{
		var request = new LoginWithEmailAddressRequest ()
		{
			Email = EmailGet,
			Password = PasswordGet
		};
		PlayFabClientAPI.LoginWithEmailAddress (request, result => {
			PlayFabId_Manager = result.PlayFabId;
			Debug.Log ("Login Succes with email(Maybe)");
			loginState = LoginState.LoggedIn;
			ErrorMessageBox.text = string.Empty;
			DownloadData_AfterLogin ();
			
		}, error => {
			Debug.Log ("Can't Login With Email :" + error.ErrorMessage);

			switch ((int)error.Error)
			{
			case (int)PlayFabErrorCode.InvalidEmailOrPassword:
				Debug.LogError ("InvalidEmailOrPassword");
				ErrorMessageBox.text = "Invalid email or password";
				break;
			case (int)PlayFabErrorCode.AccountBanned:
				Debug.LogError ("AccountBanned");
				ErrorMessageBox.text = "Account banned";
				break;
			default:
				Debug.Log ("Unknown Error,Error Code: " + (int)error.Error);
				ErrorMessageBox.text = "Unknown error, error code: " + (int)error.Error;
				break;
			}
		});
	}

	

	void AutoLogin ()
	{
		// A missing key returns -1, which falls through to the last branch.
		if (PlayerPrefs.GetInt ("IsAutoLogin", -1) == 1)
		{
			AutoLoginToggle.isOn = true;
			//Login
			string username = PlayerPrefs.GetString ("NotUserName", null);
			string password = PlayerPrefs.GetString ("NotPassword", null);

			UsernameOrEmail_Login.text = username;
			Password_Login.text = password;

			// The stored strings also fill the login fields, so the user sees which account is
			// being used.
			if (username != null && password != null)
			{
				switch (IsNameOrEmail (username))
				{
				case 0:
					Login_UserName (username, password);
					break;
				case 1:
					Login_EmailAddress (username, password);
					break;
				}		
			}

		} else if (PlayerPrefs.GetInt ("IsAutoLogin", -1) == 0)
		{
			AutoLoginToggle.isOn = false;
		} else
		{
			//Indicates that IsAutoLogin can't be found
			SaveAutoLogin ();
		}
	}

	public void OnAutoLoginToggleClicked ()
	{
		SaveAutoLogin ();
	}


	/// <summary>
	/// Stores the toggle as 1 or 0; AutoLogin reads this key on the next Start.
	/// </summary>
	void SaveAutoLogin ()
	{
		if (AutoLoginToggle.isOn == true)
		{
			PlayerPrefs.SetInt ("IsAutoLogin", 1);
		} else
		{
			PlayerPrefs.SetInt ("IsAutoLogin", 0);
		}
	}


	/// <summary>
	/// Returns 1 if the text contains an '@' anywhere, otherwise 0; only the '@' is checked, not
	/// the rest of the address format.
	/// </summary>
	int IsNameOrEmail (string EmailOrName)
	{
		int rtn = 0; //0 = username,1 = email

		foreach (char c in EmailOrName)
		{
			if (c == '@')
			{
				rtn = 1;
				break;
			}
		}

		return rtn;
	}

	public void OnCustomLoginPressed ()
	{
		Login_Custom ();
	}

	void Login_Custom ()
	{

		// The device identifier acts as the account key, and CreateAccount makes the first login
		// on a device create that account.
		var request = new LoginWithCustomIDRequest
		{
			CreateAccount = true,
			CustomId = SystemInfo.deviceUniqueIdentifier
		};
		PlayFabClientAPI.LoginWithCustomID (request, result => {
			PlayFabId_Manager = result.PlayFabId;

			Debug.Log ("Got PlayFabID: " + PlayFabId_Manager);
			loginState = LoginState.PlayAsGuest;
			ErrorMessageBox.text = string.Empty;
			//If New Account
			if (result.NewlyCreated)
			{
				// The int overload of Random.Range excludes the upper bound, so names run from
				// "Guest0" to "Guest99998", for example "Guest4217"; they are not checked for
				// uniqueness.
				int numberForDummyGuest = Random.Range (0, 99999);
				SetData_FirstRegister ("Guest" + numberForDummyGuest);
				Debug.Log ("CustomLogin(new account)");
			} else
			{
				//Download Data if existing account
				Debug.Log ("CustomLogin(existing account)");
				DownloadData_AfterLogin ();
			}
		}, error => {
			Debug.Log ("Error logging in player with custom ID:");
			ErrorMessageBox.text = "Error logging in player with guest account, error code: " + (int)error.Error;
			Debug.Log (error.ErrorMessage);
		});
	}

	public void DownloadData_AfterLogin ()
	{
		// No key list is given; the loop below handles whichever keys come back.
		var request = new GetUserDataRequest ()
		{
			PlayFabId = PlayFabId_Manager,
			Keys = null
		};
		PlayFabClientAPI.GetUserData (request, result => {
			// Even with no data, execution continues to the login success event.
			if (result.Data == null || result.Data.Count == 0)
			{
				Debug.Log ("No user data available");
			} else
			{
				foreach (var item in result.Data)
				{
					if(item.Key == "Exp")
					{
						Exp = int.Parse(item.Value.Value);
					Debug.Log ("Current Exp: " + item.Value.Value);
					}
					else if (item.Key == "Gold")
					{
						GoldBars = int.Parse(item.Value.Value);
						Debug.Log ("Current Gold: " + item.Value.Value);
					}
					else if(item.Key == "UserName")
					{
						UserName = item.Value.Value;
					}
					else if(item.Key == "IsInher_G")
					{
						// Only "yes" sets the flag; no value clears it once set in this run.
						if(item.Value.Value == "yes")
							IsInheritFromGoogle = true;
					}
					else
					Debug.Log (item.Key + " == " + item.Value.Value);
				}
			}
			// Called only on a successful download, so every success path ends here.
			mainMenuGUIControl.OnLoginSuccesEvent ();
			
		}, error => {
			Debug.Log ("Got error retrieving user data: " + error.ErrorMessage);
			ErrorMessageBox.text = "Error loading user data, error code: " + (int)error.Error;
		});
	}

	/// <summary>
	/// Only UserName, Exp and Gold are written, each as a string; Exp 0 becomes "0", which the
	/// download parses back to an int.
	/// </summary>
	void SetData_FirstRegister (string UserName_Initiate)
	{
		//Set Default User data
		int InitExp = 0;
		int InitGold = 0;
		var request = new UpdateUserDataRequest {
			Data = new Dictionary<string, string>{
				{"UserName", UserName_Initiate},
				{"Exp", "" + InitExp},
				{"Gold", "" + InitGold}
			}
		};
		PlayFabClientAPI.UpdateUserData (request, result => {
			Debug.Log ("Successfully updated user data");
			// Reading the data back fills UserName, Exp and GoldBars from the server rather than
			// from local values.
			DownloadData_AfterLogin();
		}, error => {
			Debug.Log ("Got error setting user data Ancestor to Arthur");
			Debug.Log (error.ErrorDetails);
			ErrorMessageBox.text = "Error saving user data, error code: " + (int)error.Error;
		});
	}

	/// <summary>
	/// Writes one key without reading it back, so the static fields keep their old values; failures
	/// are only logged, never shown in the message box.
	/// </summary>
	public void SetUserData_SingleKey (string key, string value)
	{
		var request = new UpdateUserDataRequest {
			Data = new Dictionary<string, string>{
				{key, value},
			
			}
		};
		PlayFabClientAPI.UpdateUserData (request, result => {
			Debug.Log ("Successfully updated user data");
		}, error => {
			Debug.Log ("Got error setting user data Ancestor to Arthur");
			Debug.Log (error.ErrorDetails);
		});
	}

	/// <summary>
	/// No PlayFab call is made; the statics keep their defaults, such as Exp at -1.
	/// </summary>
	public void OnSkipLoginClicked ()
	{
		loginState = LoginState.SkipLogIn;
		ErrorMessageBox.text = string.Empty;
		mainMenuGUIControl.SkipLogin ();
	}




}
