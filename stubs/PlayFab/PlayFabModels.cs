// Stand-in for the PlayFab client SDK's data types (PlayFabSettings, PlayFabError, PlayFabErrorCode and the
// request/result classes of PlayFab.ClientModels), with only the fields the game sends and reads.
using System.Collections.Generic;
using System.Text;

namespace PlayFab
{
	public static class PlayFabSettings
	{
		public static string TitleId;
	}

	public enum PlayFabErrorCode
	{
		Success = 0,
		InvalidParams = 1000,
		AccountNotFound = 1001,
		AccountBanned = 1002,
		InvalidUsernameOrPassword = 1003,
		InvalidEmailAddress = 1005,
		EmailAddressNotAvailable = 1006,
		UsernameNotAvailable = 1009,
		NotAuthenticated = 1074,
		InvalidEmailOrPassword = 1142
	}

	public class PlayFabError
	{
		/// <summary>
		/// HttpCode starts at 400 in this stub, whereas the SDK fills it from the HTTP response.
		/// </summary>
		public int HttpCode = 400;
		public PlayFabErrorCode Error;
		public string ErrorMessage;
		public Dictionary<string, List<string>> ErrorDetails;

		public string GenerateErrorReport()
		{
			// This stub's report is only ErrorMessage plus one line per detail, whereas the SDK's
			// report also names the API endpoint.
			var sb = new StringBuilder(ErrorMessage);
			if (ErrorDetails != null)
				foreach (var pair in ErrorDetails)
					foreach (var line in pair.Value)
						sb.Append('\n').Append(pair.Key).Append(": ").Append(line);
			return sb.ToString();
		}
	}
}

namespace PlayFab.ClientModels
{
	public class RegisterPlayFabUserRequest
	{
		public string Username;
		public string Email;
		public string Password;
	}

	public class RegisterPlayFabUserResult
	{
		public string PlayFabId;
		public string SessionTicket;
		public string Username;
	}

	public class LoginWithPlayFabRequest
	{
		public string Username;
		public string Password;
	}

	public class LoginWithEmailAddressRequest
	{
		public string Email;
		public string Password;
	}

	public class LoginWithCustomIDRequest
	{
		public string CustomId;
		public bool? CreateAccount;
	}

	public class LoginResult
	{
		public string PlayFabId;
		public string SessionTicket;
		public bool NewlyCreated;
	}

	public class GetUserDataRequest
	{
		public string PlayFabId;
		public List<string> Keys;
	}

	public class GetUserDataResult
	{
		public Dictionary<string, UserDataRecord> Data;
	}

	public class UserDataRecord
	{
		public string Value;
	}

	public class UpdateUserDataRequest
	{
		public Dictionary<string, string> Data;
	}

	public class UpdateUserDataResult
	{
	}
}
