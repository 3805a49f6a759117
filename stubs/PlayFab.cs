// Stand-in for PlayFab's client API (PlayFab, PlayFab.ClientModels), the game's server and sign-in:
// not the service, a plain stand-in answering at once from a store of accounts kept in PlayFab.json
// in the working directory (as PlayerPrefs are), each with its user data, virtual currencies,
// statistics and display name. Each call is logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public enum PlayFabErrorCode { InvalidParams, AccountNotFound, NotAuthenticated }

    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails;
        public override string ToString() { return Error + ": " + ErrorMessage; }
    }

    public static class PlayFabSettings
    {
        /// <summary>The game's title, whose players the accounts are; sign-in fails while it is not set.</summary>
        public static string TitleId;
    }

    public static class PlayFabClientAPI
    {
        class Account
        {
            public string PlayFabId, DisplayName;
            public Dictionary<string, string> Data = new Dictionary<string, string>();
            public Dictionary<string, int> Currency = new Dictionary<string, int>();
            public Dictionary<string, int> Statistics = new Dictionary<string, int>();
        }
        const string FilePath = "PlayFab.json";
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
        static Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        static Account current;

        // Each sign-in reads the store; each change writes it.
        static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(accounts, json)); }

        public static bool IsClientLoggedIn() { return current != null; }
        public static void ForgetAllCredentials() { current = null; }

        static bool Check(string call, Action<PlayFabError> errorCallback)
        {
            Debug.Log("PlayFab: " + call);
            if (current != null) return true;
            errorCallback?.Invoke(new PlayFabError { Error = PlayFabErrorCode.NotAuthenticated, ErrorMessage = "Must be logged in to call this method" });
            return false;
        }

        /// <summary>
        /// Every callback in this stub runs at once, inside the call that was made. The PlayFab
        /// client answers asynchronously, after a server round trip, so the code after a call runs
        /// before its result arrives.
        /// </summary>
        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Debug.Log("PlayFab: LoginWithCustomID " + request.CustomId);
            PlayFabError error = null;
            accounts = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, Account>>(File.ReadAllText(FilePath), json) : new Dictionary<string, Account>();
            if (string.IsNullOrEmpty(PlayFabSettings.TitleId))
                error = new PlayFabError { Error = PlayFabErrorCode.InvalidParams, ErrorMessage = "PlayFabSettings.TitleId is not set" };
            string key = PlayFabSettings.TitleId + "/" + request.CustomId;
            if (error == null && !accounts.ContainsKey(key) && !request.CreateAccount)
                error = new PlayFabError { Error = PlayFabErrorCode.AccountNotFound, ErrorMessage = "User not found" };
            if (error != null) { errorCallback?.Invoke(error); return; }

            bool created = !accounts.TryGetValue(key, out current);
            if (created)
            {
                current = new Account { PlayFabId = (0x5A0000 + accounts.Count).ToString("X8") };
                accounts[key] = current;
                Save();
            }
            resultCallback?.Invoke(new LoginResult { PlayFabId = current.PlayFabId, NewlyCreated = created });
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (!Check("UpdateUserData " + string.Join(",", request.Data.Keys), errorCallback)) return;
            foreach (var pair in request.Data)
                if (pair.Value == null) current.Data.Remove(pair.Key);
                else current.Data[pair.Key] = pair.Value;
            Save();
            resultCallback?.Invoke(new UpdateUserDataResult());
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (!Check("GetUserData", errorCallback)) return;
            Account account = accounts.Values.FirstOrDefault(a => a.PlayFabId == (request.PlayFabId ?? current.PlayFabId));
            var data = new Dictionary<string, UserDataRecord>();
            if (account != null)
                foreach (var pair in account.Data.Where(p => request.Keys == null || request.Keys.Contains(p.Key)))
                    data[pair.Key] = new UserDataRecord { Value = pair.Value };
            resultCallback?.Invoke(new GetUserDataResult { Data = data });
        }

        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (!Check("AddUserVirtualCurrency " + request.VirtualCurrency + " " + request.Amount, errorCallback)) return;
            current.Currency.TryGetValue(request.VirtualCurrency, out int balance);
            current.Currency[request.VirtualCurrency] = balance + request.Amount;
            Save();
            // The result here is empty. PlayFab's ModifyUserVirtualCurrencyResult carries the new
            // balance and the change, so any code reading those fields gets nothing from this
            // stub.
            resultCallback?.Invoke(new ModifyUserVirtualCurrencyResult());
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (!Check("UpdatePlayerStatistics " + string.Join(",", request.Statistics.Select(s => s.StatisticName + "=" + s.Value)), errorCallback)) return;
            foreach (StatisticUpdate s in request.Statistics) current.Statistics[s.StatisticName] = s.Value;
            Save();
            resultCallback?.Invoke(new UpdatePlayerStatisticsResult());
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (!Check("UpdateUserTitleDisplayName " + request.DisplayName, errorCallback)) return;
            current.DisplayName = request.DisplayName;
            Save();
            resultCallback?.Invoke(new UpdateUserTitleDisplayNameResult());
        }
    }
}

namespace PlayFab.ClientModels
{
    public class LoginWithCustomIDRequest { public bool CreateAccount; public string CustomId; }
    public class LoginResult { public string PlayFabId; public bool NewlyCreated; }
    public class UpdateUserDataRequest { public Dictionary<string, string> Data; }
    public class UpdateUserDataResult { }
    public class GetUserDataRequest { public string PlayFabId; public List<string> Keys; }
    public class UserDataRecord { public string Value; }
    public class GetUserDataResult { public Dictionary<string, UserDataRecord> Data; }
    public class AddUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }
    public class ModifyUserVirtualCurrencyResult { }
    public class StatisticUpdate { public string StatisticName; public int Value; }
    public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics; }
    public class UpdatePlayerStatisticsResult { }
    public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
    public class UpdateUserTitleDisplayNameResult { }
}
