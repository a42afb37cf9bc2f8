// Stand-ins for the offer-wall SDKs (Tapjoy, TNK, Yijifen, PaladinJin) and their Android event
// listeners and managers. Each wall keeps a points balance (0 unless a test sets it) and answers a
// call on the next frame through the live listener objects the way the SDK's callbacks would: a
// balance query reports the balance, a spend reports the amount spent.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Delivers an SDK callback to every live listener of the type on the next frame, as the
/// phone's SDK answers through the engine's message queue.
/// </summary>
public class OfferWall : MonoBehaviour
{
    static readonly List<System.Action> pending = new List<System.Action>();
    static OfferWall dispatcher;

    public static void Callback<T>(System.Action<T> call) where T : MonoBehaviour
    {
        if (!dispatcher)
        {
            pending.Clear();
            var go = new GameObject("OfferWallCallbacks");
            DontDestroyOnLoad(go);
            dispatcher = (OfferWall)go.AddComponent(typeof(OfferWall));
        }
        pending.Add(() => { foreach (T listener in FindObjectsOfType(typeof(T))) call(listener); });
    }

    public void Update()
    {
        System.Action[] due = pending.ToArray();
        pending.Clear();
        foreach (System.Action call in due) call();
    }
}

public class TapjoyAndroidEventListener : MonoBehaviour
{
    public virtual void getUpdatePointsEvent(int points) { }
    public virtual void getSpendPointsResponseEvent(string param) { }
    public virtual void changePointtoMoney(int point) { }
    public virtual void earnedTapPointsEvent(string param) { }
    public virtual void OnApplicationPause(bool pause) { }
}

public static class TapjoyAndroid
{
    public static int balance;

    public static void getTapPoints() { OfferWall.Callback<TapjoyAndroidEventListener>(l => l.getUpdatePointsEvent(balance)); }

    public static void spendTapPoints(int points)
    {
        balance -= points;
        OfferWall.Callback<TapjoyAndroidEventListener>(l => l.getSpendPointsResponseEvent(balance.ToString()));
    }
}

public class TNKAndroidEventListener : MonoBehaviour
{
    public virtual void getUpdatePointsEvent(int points) { }
    public virtual void getSpendPointsResponseEvent(int points) { }
    public virtual void changePointtoMoney(int points) { }
    public virtual void OnApplicationPause(bool pause) { }
}

public class TNKViewer
{
    public static readonly TNKViewer Instance = new TNKViewer();
    public int balance;

    public void getBalance(bool debug) { OfferWall.Callback<TNKAndroidEventListener>(l => l.getUpdatePointsEvent(balance)); }

    public void consume(int points, bool debug)
    {
        balance -= points;
        OfferWall.Callback<TNKAndroidEventListener>(l => l.getSpendPointsResponseEvent(points));
    }
}

public class YijifenAndroidEventListener : MonoBehaviour
{
    public virtual void getUpdatePointsEvent(int points) { }
    public virtual void getSpendPointsResponseEvent(int points) { }
    public virtual void changePointtoMoney(int points) { }
    public virtual void getAwardPointsResponseEvent(string param) { }
    public virtual void OnApplicationPause(bool pause) { }
}

public static class YijifenViewer
{
    public static int balance;

    public static void getBalance(bool debug) { OfferWall.Callback<YijifenAndroidEventListener>(l => l.getUpdatePointsEvent(balance)); }

    public static void consume(int points, bool debug)
    {
        balance -= points;
        OfferWall.Callback<YijifenAndroidEventListener>(l => l.getSpendPointsResponseEvent(points));
    }
}

public class PaladinJinAndroidEventListener : MonoBehaviour
{
    public bool debug;
    public virtual void getUpdatePointsEvent(int points) { }
    public virtual void getSpendPointsResponseEvent(int points) { }
    public virtual void changePointtoMoney(int points) { }
    public virtual void getAwardPointsResponseEvent(string param) { }
    public virtual void OnApplicationPause(bool pause) { }
}

/// <summary>The PaladinJin SDK: its offer wall's balance and its banner.</summary>
public class PaladinJinViewer : AdBanner
{
    public static int balance;

    public static void getBalance(bool debug) { OfferWall.Callback<PaladinJinAndroidEventListener>(l => l.getUpdatePointsEvent(balance)); }

    public static void consume(int points, bool debug)
    {
        balance -= points;
        OfferWall.Callback<PaladinJinAndroidEventListener>(l => l.getSpendPointsResponseEvent(points));
    }
}

/// <summary>The SDK managers' money refresh: a service call with nothing to refresh here.</summary>
public class MoneyRefresh
{
    public void getUpdateMoney() { }
}

public class TapjoyAndroidManager : MoneyRefresh { }
public class TNKAndroidManager : MoneyRefresh { }
public class YijifenAndroidManager : MoneyRefresh { }
public class PaladinJinAndroidManager : MoneyRefresh { }
