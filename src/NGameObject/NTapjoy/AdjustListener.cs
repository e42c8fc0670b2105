using UnityEngine;

namespace NGameObject.NTapjoy
{
  /// <summary>
  /// The game's Adjust event glue. The Adjust stand-in only starts and sends nothing, so events
  /// are logged.
  /// </summary>
  public class AdjustListener
  {
    public static void TrackEvent(string eventToken, bool unique)
    {
      Debug.Log("Adjust: event " + eventToken + (unique ? " (unique)" : "") + " (not sent)");
    }

    public static void RevenueTrackEvent(string eventToken, double price, string currencyCode)
    {
      Debug.Log("Adjust: revenue " + eventToken + " " + price + " " + currencyCode + " (not sent)");
    }
  }
}
