using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;

/// <summary>
/// Static helpers called from FBManager; paths are appended to ServerURL, which has to keep its
/// trailing slash.
/// </summary>
public class FBShareAndRequest : MonoBehaviour
{
    public static readonly string ServerURL = "https://share-server.example/";

    public static void InviteFriends()
    {

    }

    public static void RequestChallenge()
    {
        string myText = string.Empty;
        List<string> exludedIds = null;

        string challengeTitle = "Play Bingo Dauber with me!";
        string challengeMessage = "Bingo Dauber is Awesome! Check it out.";
    }

    public static void ShareInTimeLine()
    {
        string url = ServerURL + "sharing/share.php";
    }
}
