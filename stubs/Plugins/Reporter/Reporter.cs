// Stands in for the in-game log viewer plug-in (Reporter): keeps the recent log lines and lays them out when its GUI is drawn.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    const int MaxLines = 100;
    readonly List<string> lines = new List<string>();

    void OnEnable()
    {
        Application.logMessageReceived += CaptureLog;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= CaptureLog;
    }

    void CaptureLog(string condition, string stackTrace, LogType type)
    {
        lines.Add(type + ": " + condition);
        if (lines.Count > MaxLines) lines.RemoveAt(0);
    }

    public void OnGUIDraw()
    {
        foreach (string line in lines)
        {
            GUILayout.Label(line);
        }
    }
}
