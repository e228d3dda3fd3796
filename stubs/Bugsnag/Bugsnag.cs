// Stand-in for the Bugsnag crash-report plug-in: it logs what it would report.
using System;
using UnityEngine;

public class Bugsnag
{
    public enum LogSeverity { Log, Warning, Assert, Error, Exception }

    /// <summary>この重さ以上のログを報告する</summary>
    public static LogSeverity NotifyLevel = LogSeverity.Exception;

    public static void SetUser(string userId, string name, string email)
    {
        Debug.Log(string.Format("Bugsnag: user {0} ({1}) {2}", userId, name, email));
    }

    public static void Notify(Exception e, string metadata)
    {
        Debug.Log(string.Format("Bugsnag: notify {0}: {1} [{2}]", e.GetType().Name, e.Message, metadata));
    }
}
