using UnityEngine;

namespace UIBase
{
  /// <summary>
  /// Error reports of the interface components; Break also pauses when UIMain.IsDebugBreak is set.
  /// </summary>
  public static class UIDebuger
  {
    public static void LogError(string message)
    {
      Debug.LogError(message);
    }

    public static void Break(string message)
    {
      LogError(message);
      if (null != UIMain.Instance && UIMain.Instance.IsDebugBreak) Debug.Break();
    }

    public static void NullBreak(object target, string message)
    {
      // Unity objects that were destroyed compare equal to null through their own operator.
      if (null == target || (target is Object && null == (Object)target)) Break(message);
    }
  }
}
