using GameAnalyticsSDK;
using PlayFab;
using UnityEngine;

/// <summary>
/// The outside services, kept across scenes: analytics events, and the PlayFab sign-in that it
/// starts on the splash screen, whose answer opens the Lobby.
/// </summary>
public class masterSdkClass : MonoBehaviour
{
    public static masterSdkClass univesalMasterObj;

    void Awake()
    {
        if (univesalMasterObj != null)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        univesalMasterObj = this;
    }

    void Start()
    {
        startChecking4ANetworkWithPossibleInternetConnection();
    }

    public void SetCustomEvent(string eventName, float eventValue)
    {
        GameAnalytics.NewDesignEvent(eventName, eventValue);
    }

    public void startChecking4ANetworkWithPossibleInternetConnection()
    {
        if (!PlayFabClientAPI.IsClientLoggedIn())
        {
            MasterDataSaver.LoginToPlayFab();
        }
    }
}
