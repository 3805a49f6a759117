/*
 * Opens the Facebook Canvas payment dialog for a gem package. Each package maps to a product
 * object name, and that name is formatted into a product URL under ServerURL.
 */
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;

public class FBCanvasPay : MonoBehaviour
{
    /// <summary>
    /// Must stay above PaymentObjectURL, because static initializers run in textual order and the
    /// concatenation would otherwise use null.
    /// </summary>
    public static readonly string ServerURL = "https://payments-server.example/";

    private static readonly string PaymentObjectURL = ServerURL + "payments/{0}.php";
    private static readonly Dictionary<GemPackage, string> PaymentObjects = new Dictionary<GemPackage, string>
  {
    { GemPackage.Twenty, "20Gems" },
    { GemPackage.OneForty, "140Gems" },
    { GemPackage.TwoFifty, "250Gems" },
    { GemPackage.FiveFifty, "550Gems" },
    { GemPackage.ThousandSix, "1600Gems" },

  };

    public enum GemPackage
    {
        /// <summary>
        /// Each value equals the gem count of its package.
        /// </summary>
        Twenty = 20,
        OneForty = 140,
        TwoFifty = 250,
        FiveFifty = 550,
        ThousandSix = 1600,
    }

    public static void BuyGems(GemPackage cPackage)
    {
        // For example, GemPackage.Twenty gives "20Gems", which becomes payments/20Gems.php under
        // ServerURL. An enum value with no entry in the map throws KeyNotFoundException.
        string productUrl = String.Format(PaymentObjectURL,
          PaymentObjects[cPackage]);
        FB.Canvas.Pay(productUrl);
    }

    static bool VerifyPayment(string paymentID)
    {
        return true;
    }
}
