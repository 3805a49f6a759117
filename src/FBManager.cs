/*
 * Provides parameterless instance methods, suited to UI button events, that forward to the static
 * Facebook share and request helpers.
 */
using Facebook.MiniJSON;
using UnityEngine;
using WelvaRo;

public class FBManager : MonoBehaviour
{
    public void FBShare()
    {
        FBShareAndRequest.ShareInTimeLine();
    }

    public void FBInvite()
    {
        FBShareAndRequest.RequestChallenge();
    }

    public void FBInviteSimple()
    {
        FBShareAndRequest.InviteFriends();
    }

}
