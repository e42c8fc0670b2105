using UnityEngine;

namespace UIBase
{
  /// <summary>
  /// The fixed values, texts, paths, colours and callback shapes the interface code refers to.
  /// </summary>
  public static class ReferenceCollection
  {
    /// <summary>
    /// Ratios run from MIN_RATIO to MAX_RATIO; the interface is laid out for a
    /// DEFAULT_FRAME_WIDTH x DEFAULT_FRAME_HEIGHT screen.
    /// </summary>
    public static class Value
    {
      public const float MIN_RATIO = 0f;
      public const float MAX_RATIO = 1f;

      public const float DEFAULT_FRAME_WIDTH = 1280f;
      public const float DEFAULT_FRAME_HEIGHT = 720f;

      public const string SIGN_SLASH = "/";
    }

    /// <summary>
    /// Texts appended to the name of what failed in UIDebuger reports.
    /// </summary>
    public static class Debug
    {
      public const string NULL_OBJECT = " | NULL OBJECT | ";
      public const string EXCEPTION_ARGURMENT = "EXCEPTION ARGUMENT";
    }

    /// <summary>
    /// Resources folders: manager prefabs are loaded by EManager name, interface objects by type
    /// name.
    /// </summary>
    public static class Path
    {
      public const string MANAGER_PATH = "UI/NManager/";
      public const string OBJECT_PATH = "UI/NObject/";
    }

    public static class FontColor
    {
      public static readonly Color32 RED = new Color32(255, 0, 0, 255);
      public static readonly Color32 YELLOW = new Color32(255, 255, 0, 255);
      public static readonly Color32 BLACK = new Color32(0, 0, 0, 255);
    }

    public static class Callback
    {
      public delegate void NormalCallback();
    }
  }
}
