// Stand-in for the OneSignal push SDK: starting it prints its app id and handler.

public class OSNotificationOpenedResult { }

public static class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public enum OSInFocusDisplayOption { None, Notification }
    public static OSInFocusDisplayOption inFocusDisplayType;
    public static Builder StartInit(string appId) => new(appId);

    public class Builder(string appId)
    {
        NotificationOpened opened;
        public Builder HandleNotificationOpened(NotificationOpened handler) { opened = handler; return this; }
        public void EndInit() => Console.WriteLine($"OneSignal started {appId}, notification opened: {opened?.Method.Name}");
    }
}
