/*
 * Logging sink for assertions, failures, text, breadcrumbs and exceptions, plus download reports
 * whose expected size and network state default to -1.
 */
using System;

namespace Swift.Infra
{
  public interface ITrace
  {
    void Assert(bool condition);
    void Fail(string message);
    void Write(string message);
    void WriteLine(string message);
    void Breadcrumb(string message);
    void Exception(Exception e);
    void OnDownload(long downloadedBytes, string url, string error, long bytesToDownload = -1, int netState = -1);
  }
}
