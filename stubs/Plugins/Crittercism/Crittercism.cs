// Stands in for the Crittercism crash-reporting SDK: breadcrumbs and handled exceptions go to the log, not to a server.
using System;

public static class Crittercism
{
    public static void LeaveBreadcrumb(string breadcrumb)
    {
        UnityEngine.Debug.Log("Crittercism breadcrumb: " + breadcrumb);
    }

    public static void LogHandledException(Exception e)
    {
        UnityEngine.Debug.LogException(e);
    }
}
