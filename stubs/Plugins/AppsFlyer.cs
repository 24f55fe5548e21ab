// Stand-in for the AppsFlyer analytics SDK (not in the repo): records each event and prints it as one line.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    public static string devKey, appID;
    public static readonly List<(string name, Dictionary<string, string> values)> events = new List<(string, Dictionary<string, string>)>();

    public static void init(string devKey) => AppsFlyer.devKey = devKey;
    public static void setAppID(string appID) => AppsFlyer.appID = appID;

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        var values = eventValues == null ? new Dictionary<string, string>() : new Dictionary<string, string>(eventValues);
        events.Add((eventName, values));
        EngineLoop.Device("analytics: " + eventName + string.Concat(values.Select(kv => " " + kv.Key + "=" + kv.Value)));
    }
}
