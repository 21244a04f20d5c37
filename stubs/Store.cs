// Stand-in for the app store's in-app purchases. No store is reached and nothing is charged: every
// purchase is refused (unpaid). Only a test's own call (PayNextPurchases) makes it pay.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public static class Store
{
    static bool pays;

    internal static void PayNextPurchases(bool value) { pays = value; }

    public static void Purchase(string productId, Action onSuccess, Action onFailure)
    {
        UnityEngine.Debug.Log("Store: " + productId + (pays ? " paid" : " refused, unpaid"));
        if (pays)
            onSuccess();
        else
            onFailure();
    }
}
