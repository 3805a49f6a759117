// Stand-in for the Facebook SDK (Facebook.Unity): share, app requests and canvas pay. It writes
// what would be shared or requested to the log; a payment always answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult { string Error { get; } bool Cancelled { get; } }
    public interface IPayResult : IResult { }
    class Result : IPayResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
    }
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public static class FB
    {
        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "")
        {
            Debug.Log("Facebook share: " + contentURL + " " + contentTitle + " " + contentDescription);
        }

        public static void AppRequest(string message, IEnumerable<string> excludeIds = null, string data = "", string title = "")
        {
            Debug.Log("Facebook app request: " + title + ": " + message + (string.IsNullOrEmpty(data) ? "" : " (" + data + ")"));
        }

        public static class Canvas
        {
            public static void Pay(string product, string action = "purchaseitem", FacebookDelegate<IPayResult> callback = null)
            {
                Debug.Log("Facebook pay: " + product + " not paid");
                callback?.Invoke(new Result { Error = "not paid", Cancelled = true });
            }
        }
    }
}

namespace Facebook.MiniJSON { }
