/*
 * Captures Unity log messages into two in-memory lists and writes them to files on request. Start
 * subscribes a callback to Application.logMessageReceived, Stop unsubscribes, Save writes both
 * lists through PersistentData, and Clear discards the lists. After Clear, Start must run again
 * before any more messages arrive.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


namespace ClientLogic.NDebug
{

    public static class UnityLog
    {
        public static bool Enabled
        {
            get
            {
                return UnityLog.enabled;
            }
        }


        public static void Start(bool onlyError)
        {
            if (UnityLog.enabled)
                return;

            UnityLog.onlyError = onlyError;
            // Each Start makes new lists, so anything captured before a Stop and restart that was
            // not saved is lost.
            UnityLog.simpleLogs = new List<string>(4096);
            UnityLog.fullLogs = new List<string>(4096);

            Application.logMessageReceived += logCallback;

            UnityLog.enabled = true;
        }

        public static void Stop()
        {
            if (UnityLog.enabled)
            {
                Application.logMessageReceived -= logCallback;
                UnityLog.enabled = false;
            }
        }

        public static void Clear()
        {
            // Sets both lists to null, so Save or a logged message before the next Start throws;
            // Clear itself needs Start to have run first.
            UnityLog.simpleLogs.Clear();
            UnityLog.simpleLogs = null;

            UnityLog.fullLogs.Clear();
            UnityLog.fullLogs = null;
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder(1024 * 1024 * 16);

            for (int i = 0; i < UnityLog.simpleLogs.Count; ++i)
                sb.AppendLine(UnityLog.simpleLogs[i]);

            PersistentData.Save("UnityLog-Simple.txt", sb.ToString());
            sb.Length = 0;

            for (int i = 0; i < UnityLog.fullLogs.Count; ++i)
                sb.AppendLine(UnityLog.fullLogs[i]);

            PersistentData.Save("UnityLog-Full.txt", sb.ToString());
            sb.Length = 0;
        }

        public static void Dispose()
        {
            // Unsubscribes before the lists are nulled, so no callback writes into them.
            Stop();
            Clear();
        }


        private static List<string> fullLogs;
        private static List<string> simpleLogs = null;


        //
        // variables
        //

        private static bool enabled;

        private static bool onlyError;


        //
        // implement
        //

        private static void logCallback(string log, string callstack, LogType type)
        {
            if (UnityLog.onlyError)
            {
                // With onlyError set, plain logs and warnings are dropped, while errors, asserts
                // and exceptions are kept.
                if (type == LogType.Log || type == LogType.Warning)
                    return;
            }

            System.DateTime n = DateTime.Now;

            // The frame count and the type are each right-aligned in 10 columns. For example, an
            // Error at frame 120 and 14:05:09 gives "       120,14:05.09,     Error,msg".
            UnityLog.simpleLogs.Add(string.Format("{0,10},{3},{1,10},{2}", Time.frameCount, type, log, n.ToString("HH:mm.ss")));

            if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
                UnityLog.simpleLogs.Add(callstack);


            // The full log keeps the call stack for every message that passes the filter.
            UnityLog.fullLogs.Add(string.Format("{0,10},{3},{1,10},{2}", Time.frameCount, type, log, n.ToString("HH:mm.ss")));
            UnityLog.fullLogs.Add(callstack);
        }
    }

}
