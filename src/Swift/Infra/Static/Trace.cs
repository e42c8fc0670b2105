namespace Swift.Infra.Static
{
    /// <summary>
    /// The trace calls made through Swift.Infra.Static; they go to Swift.Infra.Trace.Instance.
    /// </summary>
    public static class Trace
    {
        public static void Assert(bool condition)
        {
            Swift.Infra.Trace.Instance.Assert(condition);
        }

        public static void OnDownload(long downloadedBytes, string url, string error, long bytesToDownload = -1, int netState = -1)
        {
            Swift.Infra.Trace.Instance.OnDownload(downloadedBytes, url, error, bytesToDownload, netState);
        }
    }
}
