// Stand-in for the analytics SDK's event logging: keeps the events in a list; nothing is sent.
using System.Collections.Generic;

public static class AnalyticsEvent
{
    public static readonly List<string> Logged = new List<string>();

    static AnalyticsEvent() { UnityEngine.EngineHost.Resetting += Logged.Clear; }

    public static void LogEvent(string name)
    {
        Logged.Add(name);
    }

    public static void LogItemShowEvent(string name)
    {
        Logged.Add(name);
    }

    public static void LogItemClickEvent(string name)
    {
        Logged.Add(name);
    }
}
