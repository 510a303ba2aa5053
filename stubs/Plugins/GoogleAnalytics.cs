// Stand-in for the Google Analytics plug-in (event reporting to the Google Analytics service,
// not available here): events are only written to the log.

using UnityEngine;

public class GoogleAnalytics
{
    private static GoogleAnalytics instance;

    public static GoogleAnalytics Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GoogleAnalytics();
            }
            return instance;
        }
    }

    private GoogleAnalytics()
    {
    }

    /// <summary>
    /// Writes the event as one line: "Analytics: category / action / label / value".
    /// </summary>
    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("Analytics: " + category + " / " + action + " / " + label + " / " + value);
    }
}
