// Stand-in for the GoogleAnalytics plug-in (an analytics service). No network: a logged screen is
// written to standard output.
using System;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;

    void Awake() => instance = this;

    public void LogScreen(string title) => Console.WriteLine("GoogleAnalytics: screen " + title);
}
