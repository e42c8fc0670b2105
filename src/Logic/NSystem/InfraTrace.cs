namespace Logic.NSystem
{
    /// <summary>
    /// The trace Static.Open is given at start: every call goes on to the infrastructure's trace
    /// (Swift.Infra.Trace.Instance), so the logic logs where the rest of the game does.
    /// </summary>
    public class InfraTrace : ITrace
    {
        public void Assert(bool condition, string message = "")
        {
            Swift.Infra.Trace.Assert(condition, message);
        }

        public void Fail(string message)
        {
            Swift.Infra.Trace.Fail(message);
        }

        public void WriteLine(string message)
        {
            Swift.Infra.Trace.WriteLine(message);
        }

        public void OnDownload(long downloadedBytes, string url, string error, long bytesToDownload = -1, int netState = -1)
        {
            Swift.Infra.Trace.Instance.OnDownload(downloadedBytes, url, error, bytesToDownload, netState);
        }
    }
}
