// Stand-in for the PlayFab client API (PlayFabClientAPI): a local sign-in service. Accounts and their user data
// are kept in playfab-accounts.json under EngineHost.DataDir; answers (results or errors) come a frame later.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
	public static class PlayFabClientAPI
	{
		class Account
		{
			public string PlayFabId;
			public string Username;
			public string Email;
			public string Password;
			public string CustomId;
			public Dictionary<string, string> Data = new Dictionary<string, string>();
		}

		static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
		static List<Account> accounts;	// loaded lazily from the current DataDir
		static string accountsDir;
		static Account session;			// the account logged in since the last reset

		static PlayFabClientAPI()
		{
			EngineHost.Resetting += () => { accounts = null; accountsDir = null; session = null; };
		}

		/// <summary>Host-facing: the file the accounts are kept in.</summary>
		public static string AccountsPath { get { return Path.Combine(EngineHost.DataDir, "playfab-accounts.json"); } }

		/// <summary>Host-facing: true while a player is logged in (since the last EngineHost.Reset).</summary>
		public static bool IsClientLoggedIn() { return session != null; }

		static List<Account> Accounts()
		{
			if (accounts == null || accountsDir != EngineHost.DataDir)
			{
				accountsDir = EngineHost.DataDir;
				string path = AccountsPath;
				accounts = File.Exists(path) ? JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(path), JsonOptions) : null;
				accounts = accounts ?? new List<Account>();
				session = null;
			}
			return accounts;
		}

		static void Save()
		{
			File.WriteAllText(AccountsPath, JsonSerializer.Serialize(accounts, JsonOptions));
		}

		static Account Find(Func<Account, string> field, string value)
		{
			if (string.IsNullOrEmpty(value))
				return null;
			return Accounts().Find(a => string.Equals(field(a), value, StringComparison.OrdinalIgnoreCase));
		}

		static Account NewAccount()
		{
			// Ids are counted up from a fixed base in account order, giving 16 hex digits like
			// real PlayFab ids. Real ids are assigned by the server.
			var a = new Account { PlayFabId = (0x6B1D000000000000L + Accounts().Count + 1).ToString("X16") };
			accounts.Add(a);
			return a;
		}

		static PlayFabError Fail(PlayFabErrorCode code, string message, string field = null, string detail = null)
		{
			var e = new PlayFabError { Error = code, ErrorMessage = message };
			if (field != null)
				e.ErrorDetails = new Dictionary<string, List<string>> { { field, new List<string> { detail } } };
			return e;
		}

		// Runs the call at the start of the next frame and hands its result or error to the game's callback.
		static void Answer<T>(Func<PlayFabError> call, Func<T> result, Action<T> onSuccess, Action<PlayFabError> onError)
		{
			EngineHost.Later(() => {
				PlayFabError error = call();
				if (error != null)
				{
					if (onError != null) onError(error);
				}
				else if (onSuccess != null)
					onSuccess(result());
			});
		}

		/// <summary>
		/// The ticket is the id plus a fixed suffix, the same on every login. Real PlayFab issues a
		/// fresh opaque ticket per session.
		/// </summary>
		static string Ticket(Account a) { return a.PlayFabId + "-session"; }

		public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request, Action<RegisterPlayFabUserResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Account made = null;
			Answer(() => {
				string name = request.Username ?? "", password = request.Password ?? "", email = request.Email ?? "";
				if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
					return Fail(PlayFabErrorCode.InvalidEmailAddress, "Invalid email address", "Email", "Email address is not valid.");
				if (name.Length < 3 || name.Length > 20)
					return Fail(PlayFabErrorCode.InvalidParams, "Invalid input parameters", "Username", "The Username field must be between 3 and 20 characters long.");
				if (password.Length < 6 || password.Length > 100)
					return Fail(PlayFabErrorCode.InvalidParams, "Invalid input parameters", "Password", "The Password field must be between 6 and 100 characters long.");
				if (Find(a => a.Email, email) != null)
					return Fail(PlayFabErrorCode.EmailAddressNotAvailable, "Email address not available", "Email", "Email address already exists.");
				if (Find(a => a.Username, name) != null)
					return Fail(PlayFabErrorCode.UsernameNotAvailable, "Username not available", "Username", "User name already exists.");
				made = NewAccount();
				made.Username = name;
				made.Email = email;
				made.Password = password;
				Save();
				session = made;
				return null;
			}, () => new RegisterPlayFabUserResult { PlayFabId = made.PlayFabId, SessionTicket = Ticket(made), Username = made.Username },
			resultCallback, errorCallback);
		}

		public static void LoginWithPlayFab(LoginWithPlayFabRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			LogIn(a => a.Username, request.Username, request.Password, PlayFabErrorCode.InvalidUsernameOrPassword, "Invalid username or password", resultCallback, errorCallback);
		}

		public static void LoginWithEmailAddress(LoginWithEmailAddressRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			LogIn(a => a.Email, request.Email, request.Password, PlayFabErrorCode.InvalidEmailOrPassword, "Invalid email address or password", resultCallback, errorCallback);
		}

		// A login by the account's user name or e-mail and its password.
		static void LogIn(Func<Account, string> key, string value, string password, PlayFabErrorCode wrongPassword, string wrongPasswordMessage,
			Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Account found = null;
			Answer(() => {
				found = Find(key, value);
				if (found == null)
					return Fail(PlayFabErrorCode.AccountNotFound, "User not found");
				if (found.Password != password)
					return Fail(wrongPassword, wrongPasswordMessage);
				session = found;
				return null;
			}, () => new LoginResult { PlayFabId = found.PlayFabId, SessionTicket = Ticket(found) }, resultCallback, errorCallback);
		}

		public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Account found = null;
			bool created = false;
			Answer(() => {
				if (string.IsNullOrEmpty(request.CustomId))
					return Fail(PlayFabErrorCode.InvalidParams, "Invalid input parameters", "CustomId", "The CustomId field is required.");
				found = Accounts().Find(a => a.CustomId == request.CustomId);
				if (found == null)
				{
					if (request.CreateAccount != true)
						return Fail(PlayFabErrorCode.AccountNotFound, "User not found");
					found = NewAccount();
					found.CustomId = request.CustomId;
					Save();
					created = true;
				}
				session = found;
				return null;
			}, () => new LoginResult { PlayFabId = found.PlayFabId, SessionTicket = Ticket(found), NewlyCreated = created }, resultCallback, errorCallback);
		}

		public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			var data = new Dictionary<string, UserDataRecord>();
			Answer(() => {
				Accounts();
				if (session == null)
					return Fail(PlayFabErrorCode.NotAuthenticated, "This API method does not allow anonymous callers.");
				// Asking for another player's id returns all of that account's data here. Real
				// PlayFab gives other players only the data marked public.
				Account who = string.IsNullOrEmpty(request.PlayFabId) ? session : Find(a => a.PlayFabId, request.PlayFabId);
				if (who == null)
					return Fail(PlayFabErrorCode.AccountNotFound, "User not found");
				foreach (var pair in who.Data)
					if (request.Keys == null || request.Keys.Contains(pair.Key))
						data[pair.Key] = new UserDataRecord { Value = pair.Value };
				return null;
			}, () => new GetUserDataResult { Data = data }, resultCallback, errorCallback);
		}

		public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Answer(() => {
				Accounts();
				if (session == null)
					return Fail(PlayFabErrorCode.NotAuthenticated, "This API method does not allow anonymous callers.");
				if (request.Data != null)
					foreach (var pair in request.Data)
					{
						if (pair.Value == null)
							session.Data.Remove(pair.Key);
						else
							session.Data[pair.Key] = pair.Value;
					}
				Save();
				return null;
			}, () => new UpdateUserDataResult(), resultCallback, errorCallback);
		}
	}
}
