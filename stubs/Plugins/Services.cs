// Stand-ins for the push (GCM), analytics (Flurry) and leaderboard services: each call is recorded
// and none reaches a server.
using System.Collections.Generic;

public class GCMAndroidEventListener : UnityEngine.MonoBehaviour
{
    public virtual void onMessageEvent(string message) { }
}

public class GCMAndroidManager
{
    public static readonly List<string> messages = new List<string>();

    public void getGCMMessage(string message) { messages.Add(message); }
}

public static class FlurryUtil
{
    public static readonly List<string> events = new List<string>();

    public static void FlurrySafeHouseItem(int type, int index) { events.Add("SafeHouseItem " + type + "-" + index); }
}

public static class Leaderboard
{
    public static readonly List<KeyValuePair<string, int>> scores = new List<KeyValuePair<string, int>>();

    public static void ReportScore(string boardId, int score) { scores.Add(new KeyValuePair<string, int>(boardId, score)); }
}
