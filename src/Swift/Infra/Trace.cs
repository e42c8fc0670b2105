/*
 * Routes all infrastructure logging through one replaceable ITrace held in Instance. The static
 * methods only forward the call. Assert(bool) leaves the test to Instance, while Assert(bool,
 * string) tests the condition itself and calls Fail only when it is false.
 */
using System;

namespace Swift.Infra
{
    /// <summary>
    /// The infrastructure's log: every call goes to Instance, which logs through
    /// UnityEngine.Debug unless another ITrace is set there.
    /// </summary>
    public static class Trace
    {
        /// <summary>
        /// Setting Instance redirects every later call. If it is null, each call throws
        /// NullReferenceException.
        /// </summary>
        public static ITrace Instance { get; set; } = new Debug();

        public static void Assert(bool condition)
        {
            Instance.Assert(condition);
        }

        public static void Assert(bool condition, string message)
        {
            if (false == condition)
            {
                Instance.Fail(message);
            }
        }

        public static void Fail(string message)
        {
            Instance.Fail(message);
        }

        public static void Write(string message)
        {
            Instance.Write(message);
        }

        public static void WriteLine(string message)
        {
            Instance.WriteLine(message);
        }

        public static void Breadcrumb(string message)
        {
            Instance.Breadcrumb(message);
        }

        public static void Exception(Exception e)
        {
            Instance.Exception(e);
        }

        /// <summary>
        /// The ITrace that Instance holds from the start: errors and failed asserts (with where
        /// they failed) as Debug.LogError, the rest as Debug.Log.
        /// </summary>
        public class Debug : ITrace
        {
            public void Assert(bool condition)
            {
                if (false == condition)
                {
                    Fail("Assert failed");
                }
            }

            public void Fail(string message)
            {
                // StackTrace(2, true) skips Fail and its caller and keeps file and line
                // information. After Trace.Fail or Trace.Assert(bool, string) the trace starts at
                // their caller; after Trace.Assert(bool) it starts at Trace.Assert itself.
                UnityEngine.Debug.LogError(message + "\n" + new System.Diagnostics.StackTrace(2, true));
            }

            public void Write(string message)
            {
                UnityEngine.Debug.Log(message);
            }

            /// <summary>
            /// Write and WriteLine both produce one Debug.Log entry per call.
            /// </summary>
            public void WriteLine(string message)
            {
                UnityEngine.Debug.Log(message);
            }

            public void Breadcrumb(string message)
            {
                UnityEngine.Debug.Log("Breadcrumb: " + message);
            }

            public void Exception(Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }

            public void OnDownload(long downloadedBytes, string url, string error, long bytesToDownload = -1, int netState = -1)
            {
                string text = string.Format("Download {0} : {1} of {2} bytes, net state {3}", url, downloadedBytes, bytesToDownload, netState);
                // When the caller leaves bytesToDownload or netState out, they print as -1.
                if (string.IsNullOrEmpty(error))
                {
                    UnityEngine.Debug.Log(text);
                }
                else
                {
                    UnityEngine.Debug.LogError(text + ", error " + error);
                }
            }
        }
    }
}
