/*
 * Trace sink for asserts, failures, text lines and download progress; omitted bytesToDownload and
 * netState arrive as -1.
 */
namespace Logic.NSystem
{
    public interface ITrace
    {
        void Assert( bool condition, string message = "" );
        void Fail( string message );

        void WriteLine(string message);

        void OnDownload(long downloadedBytes, string url, string error, long bytesToDownload = -1, int netState = -1);
    }
}
