// Stand-in for the analytics SDK's event logging: the calls return; nothing is sent.
public static class AnalyticsEvent
{
    public static void LogEvent(string name)
    {
    }

    public static void LogItemShowEvent(string name)
    {
    }

    public static void LogItemClickEvent(string name)
    {
    }
}
