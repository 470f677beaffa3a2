/*
 * Wraps FlurryAgent event logging in static calls so game code can report sessions, deaths, screen
 * switches, store visits and purchase steps. GameStart opens a timed event named after the game
 * mode. GameEnded closes it by that same name, so both calls need the same mode flag. The other
 * methods log one-off events, some with string parameters.
 */
using UnityEngine;
using System.Collections.Generic;

public class Analytics
{
    public static void GameStart(bool isMultiPlayer)
    {
        if (isMultiPlayer)
        {
            FlurryAgent.Instance.logEvent("MultiPlayerGame", true);
        }
        else
        {
            FlurryAgent.Instance.logEvent("SinglePlayerGame", true);
        }
    }

    public static void GameEnded(bool isMultiPlayer)
    {
        if (isMultiPlayer)
        {
            FlurryAgent.Instance.endTimedEvent("MultiPlayerGame");
        }
        else
        {
            FlurryAgent.Instance.endTimedEvent("SinglePlayerGame");
        }
    }

    public static void PlayerDeath(bool multiPlayer, int heightReached, string killingObject, string secondToLatestChunkName, string objectId)
    {
        var parameters = new Dictionary<string, string>();
        // Integer division buckets the height into tens: 47 gives "4" and 9 gives "0". Negative
        // heights truncate toward zero.
        parameters.Add("HeightInTens", (heightReached / 10).ToString());
        parameters.Add("Object", killingObject);
        parameters.Add("Chunk", secondToLatestChunkName);
        parameters.Add("ObjectId", objectId);

        // Both modes send the same four parameters, but they go to separate event names.
        if (multiPlayer)
        {
            FlurryAgent.Instance.logEvent("MultiPlayer", parameters);
        }
        else
        {
            FlurryAgent.Instance.logEvent("SinglePlayerDeath", parameters);
        }
    }

    public static void SwitchedScreen(string target)
    {
        var parameters = new Dictionary<string, string>();
        parameters.Add("Target", target);
        FlurryAgent.Instance.logEvent("SwitchedScreen", parameters);
    }

    public static void CancelledSwitch()
    {
        FlurryAgent.Instance.logEvent("CancelledSwitch");
    }

    public static void PizzaStoreOpen()
    {
        FlurryAgent.Instance.logEvent("PizzaStoreOpen");
    }

    public static void PurchaseStarted(string product)
    {
        var parameters = new Dictionary<string, string>();
        parameters.Add("Product", product);
        FlurryAgent.Instance.logEvent("PurchaseStarted", parameters);
    }

    public static void PurchaseCompleted()
    {
        FlurryAgent.Instance.logEvent("PurchaseCompleted");
    }

    public static void PurchaseCancelled()
    {
        FlurryAgent.Instance.logEvent("PurchaseCancelled");
    }
}
