// Stand-in for the Facebook SDK (Facebook.Unity): share, app requests and canvas pay. It writes
// what would be shared or requested to the log; a payment always answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static void ShareLink(Uri contentURL)
        {
            Debug.Log("Facebook share: " + contentURL);
        }

        public static void AppRequest(string message, IEnumerable<string> excludeIds, string data, string title)
        {
            Debug.Log("Facebook app request: " + title + ": " + message + (string.IsNullOrEmpty(data) ? "" : " (" + data + ")"));
        }

        public static class Canvas
        {
            /// <summary>The payment page is shown; the stand-in always answers unpaid.</summary>
            public static void Pay(string product)
            {
                Debug.Log("Facebook pay: " + product + " not paid");
            }
        }
    }
}

namespace Facebook.MiniJSON { }
