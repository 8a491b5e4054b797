// Stand-in for the analytics plugins (GoogleAnalyticsV4 and the Android native plugin's AndroidGoogleAnalytics):
// no analytics service here; each hit is logged.
using UnityEngine;

public class EventHitBuilder
{
    public string category, action;
    public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
    public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void StartSession() => Debug.Log("Analytics: session started");
    public void LogScreen(string title) => Debug.Log("Analytics: screen " + title);
    public void LogEvent(EventHitBuilder builder) => Debug.Log("Analytics: event " + builder.category + " / " + builder.action);
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public void SendView(string appScreen) => Debug.Log("Analytics: view " + appScreen);
}
