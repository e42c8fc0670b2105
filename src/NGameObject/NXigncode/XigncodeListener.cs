// Stands in for the game's glue to the Xigncode anti-cheat SDK, which is not linked into this build.
using UnityEngine;

namespace NGameObject.NXigncode
{
  /// <summary>
  /// Started once the storage permission is granted; asked for the cookie that answers the
  /// server's seed. Without the SDK no cookie can be made, so the answer is empty and the server
  /// decides what follows.
  /// </summary>
  public static class XigncodeListener
  {
    public static bool initialized { get; private set; }

    public static void Ready()
    {
      initialized = true;
      Debug.Log("Xigncode: no anti-cheat SDK in this build");
    }

    public static string GetCookie(string seed)
    {
      Debug.Log("Xigncode: no cookie for seed " + seed);
      return string.Empty;
    }
  }
}
