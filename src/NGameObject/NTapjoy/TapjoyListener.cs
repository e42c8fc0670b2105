/*
 * Stores the Tapjoy settings and requests the game makes, while every call that would reach Tapjoy
 * only writes a debug log. User settings live in static properties with private setters, so every
 * instance shares them and they change only through the Set methods. Placements and banner content
 * belong to each instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NTapjoy
{
  /// <summary>
  /// The game's Tapjoy glue: keeps the user data, placements and events the game hands it. No
  /// Tapjoy SDK is linked into this build, so nothing is sent and Connected stays false.
  /// </summary>
  public class TapjoyListener : MonoBehaviour
  {
    public enum UIPlacementType
    {
      CristalShop,
      CristalShop2,
      CristalShop3,
      EliteDungeon,
      Expedition,
      HotTime,
      Inventory,
      RoadMap,
      WorldMap,
    }

    public static bool Connected { get; private set; }
    public static string SdkKey { get; private set; }
    public static string GcmSender { get; private set; }
    public static bool DebugEnabled { get; private set; }
    public static string Account { get; private set; }
    public static string Association { get; private set; }
    public static string JobCode { get; private set; }
    public static int UserLevel { get; private set; }
    public static int UserFriendCount { get; private set; }
    public static bool PushAcceptable { get; private set; }
    /// <summary>
    /// SetUserTags adds a tag only when it is absent, but the list is public, so code that writes
    /// to it directly skips that check.
    /// </summary>
    public static List<string> UserTags = new List<string>();

    // Placements asked for, in order; the last one is what would be shown next.
    public List<string> Placements = new List<string>();
    public Logic.NTable.NBanner.Tapjoy Content { get; private set; }

    public static void Connect(string sdkKey)
    {
      // Only the key is kept; Connected is left unchanged.
      SdkKey = sdkKey;
      Debug.Log("Tapjoy: connect requested; no SDK in this build, not connected");
    }

    public static void SetGcmSender(string sender) { GcmSender = sender; }
    public static void SetDebugEnabled(bool enabled) { DebugEnabled = enabled; }
    public static void SetAccount(string account) { Account = account; }
    public static void SetAssociation(string association) { Association = association; }
    public static void SetJobCode(string jobCode) { JobCode = jobCode; }
    public static void SetUserLevel(int level) { UserLevel = level; }
    public static void SetUserFreindCount(int count) { UserFriendCount = count; }
    public static void SetPushAcceptable(bool acceptable) { PushAcceptable = acceptable; }

    public static void SetUserTags(string tag)
    {
      if (false == UserTags.Contains(tag))
        UserTags.Add(tag);
    }

    public static void TrackEvent(string category, string name, long value)
    {
      // The short form passes null for both parameters, and string concatenation turns those nulls
      // into empty text in the log.
      TrackEvent(category, name, null, null, value);
    }

    public static void TrackEvent(string category, string name, string parameter1, string parameter2, long value)
    {
      Debug.Log("Tapjoy: event " + category + "/" + name + " " + parameter1 + " " + parameter2 + " " + value + " (not sent)");
    }

    public static void TrackPurchaseInGooglePlayStore(string skuDetails, string purchaseData, string dataSignature, string campaignId)
    {
      Debug.Log("Tapjoy: purchase " + skuDetails + " (not sent)");
    }

    public void CreatePlacement(string name = null)
    {
      // There is no check for null or repeats: the default call adds a null entry, and asking for
      // the same name twice adds it twice.
      Placements.Add(name);
    }

    public void RequestUIPlacement(UIPlacementType type)
    {
      // The enum member's name becomes the placement name; for example, HotTime gives "HotTime".
      CreatePlacement(type.ToString());
    }

    public void ShowMaintenancePlacement()
    {
      CreatePlacement("Maintenance");
    }

    public void RequestContent(Logic.NTable.NBanner.Tapjoy tapjoy)
    {
      // Each request replaces whatever content was stored before.
      Content = tapjoy;
    }

    public void GetCurrencyBalance()
    {
      Debug.Log("Tapjoy: currency balance asked; not connected");
    }

    public void SpendCurrency(int amount)
    {
      Debug.Log("Tapjoy: spend " + amount + " asked; not connected");
    }
  }
}
