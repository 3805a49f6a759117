/*
 * Sends Facebook app requests and timeline link shares through the Facebook SDK, with fixed text
 * and a share page under ServerURL.
 */
using System.Collections.Generic;
using System;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;

public class FBShareAndRequest : MonoBehaviour
{
    public static readonly string ServerURL = "https://share-server.example/";

    public static void InviteFriends()
    {
        // Sends the same message and title text as RequestChallenge.
        FB.AppRequest("Bingo Dauber is Awesome! Check it out.", null, string.Empty, "Play Bingo Dauber with me!");
    }

    public static void RequestChallenge()
    {
        string myText = string.Empty;
        List<string> exludedIds = null;

        string challengeTitle = "Play Bingo Dauber with me!";
        string challengeMessage = "Bingo Dauber is Awesome! Check it out.";
        FB.AppRequest(challengeMessage, exludedIds, myText, challengeTitle);
    }

    public static void ShareInTimeLine()
    {
        string url = ServerURL + "sharing/share.php";
        // new Uri throws UriFormatException if ServerURL combined with the path is not a valid
        // absolute URI.
        FB.ShareLink(new Uri(url));
    }
}
