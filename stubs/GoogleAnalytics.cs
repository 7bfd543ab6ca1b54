// Stand-in for the Google Analytics service, which can't be reached here: events go to the log.
using UnityEngine;

public class GoogleAnalytics
{
    public static GoogleAnalytics instance = new GoogleAnalytics();

    public void LogHintClick()
    {
        Debug.Log("analytics: hint click");
    }
}
