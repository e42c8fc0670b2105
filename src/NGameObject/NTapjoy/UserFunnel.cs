/*
 * Reports onboarding funnel steps to Tapjoy, sending each one at most once per PlayerPrefs store.
 * Callers pass one of the event-name constants to TrackEvent. It first checks a PlayerPrefs flag
 * keyed by that same name, then looks up the step's parent category in a lazily built map, sends
 * the pair through TapjoyListener, and only then sets the flag. Names missing from the map are
 * dropped without being sent or flagged. The category map is static state shared by all calls and
 * is filled on the first lookup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NTapjoy
{
  public class UserFunnel
  {
    /// <summary>
    /// Maps each event-name string to its category string; it stays null until the first
    /// GetCategory call fills it.
    /// </summary>
    static Dictionary<string, string> categoryTree;

    // [카테고리1]
    public static readonly string CATEGORY_01 = "LIVE_카테고리_01";
    // [카테고리2]
    public static readonly string CATEGORY_02 = "LIVE_카테고리_02";
    // [카테고리3]
    public static readonly string CATEGORY_03 = "LIVE_카테고리_03";

    // [추가 패치 다운로드 시작]
    public static readonly string DOWNLOAD_START = "LIVE_01_추가 패치 다운로드 시작";
    // [추가 패치 다운로드 완료]
    public static readonly string DOWNLOAD_COMPLETE = "LIVE_01_추가 패치 다운로드 완료";
    // [Touch to Start]
    public static readonly string TOUCH_TO_START = "LIVE_01_Touch to Start";
    // [서버 입장]
    public static readonly string SERVER_JOIN = "LIVE_01_서버 입장";
    // [Character 생성]
    public static readonly string CHARACTER_CREATE = "LIVE_01_Character 생성";
    // [Character ID 생성]
    public static readonly string CHARACTER_ID_CREATE = "LIVE_01_Character ID 생성";
    // [게임시작]
    public static readonly string GAME_START = "LIVE_01_게임시작";

    // [튜토리얼_01. 수락]
    public static readonly string TUTORIAL_01_ACCEPT = "LIVE_01_튜토리얼_01. 수락";

    // [튜토리얼_01. 진행 선택]
    public static readonly string TUTORIAL_02_01_ACCEPT = "LIVE_02_튜토리얼_01. 진행 선택";
    // [튜토리얼_01. 완료]
    public static readonly string TUTORIAL_02_01_COMPLETE = "LIVE_02_튜토리얼_01. 완료";
    // [튜토리얼_02. 수락]
    public static readonly string TUTORIAL_02_02_ACCEPT = "LIVE_02_튜토리얼_02. 수락";
    // [튜토리얼_02. 완료]
    public static readonly string TUTORIAL_02_02_COMPLETE = "LIVE_02_튜토리얼_02. 완료";
    // [튜토리얼_03. 수락]
    public static readonly string TUTORIAL_02_03_ACCEPT = "LIVE_02_튜토리얼_03. 수락";
    // [튜토리얼_03_01. 완료]
    public static readonly string TUTORIAL_02_03_01_COMPLETE = "LIVE_02_튜토리얼_03_01. 완료";
    // [튜토리얼_03_02. 완료]
    public static readonly string TUTORIAL_02_03_02_COMPLETE = "LIVE_02_튜토리얼_03_02. 완료";
    // [튜토리얼_04. 수락]
    public static readonly string TUTORIAL_02_04_ACCEPT = "LIVE_02_튜토리얼_04. 수락";
    // [튜토리얼_04. 완료]
    public static readonly string TUTORIAL_02_04_COMPLETE = "LIVE_02_튜토리얼_04. 완료";
    // [튜토리얼_05. 수락]
    public static readonly string TUTORIAL_02_05_ACCEPT = "LIVE_02_튜토리얼_05. 수락";
    // [튜토리얼_05. 완료]
    public static readonly string TUTORIAL_02_05_COMPLETE = "LIVE_02_튜토리얼_05. 완료";

    // [퀘스트_01. 수락]
    public static readonly string QUEST_02_01_ACCEPT = "LIVE_02_퀘스트_01. 수락";

    // [튜토리얼_01. 스킵 선택]
    public static readonly string TUTORIAL_03_01_SKIP = "LIVE_03_튜토리얼_01. 스킵 선택";
    // [튜토리얼_01. 완료]
    public static readonly string TUTORIAL_03_01_COMPLETE = "LIVE_03_튜토리얼_01. 완료";

    /// <summary>
    /// Builds the map from scratch. Dictionary.Add throws on a repeated key, so every event
    /// constant needs a distinct string value. An event constant that is not added here is never
    /// sent.
    /// </summary>
    private static void SetupCategory()
    {
      categoryTree = new Dictionary<string, string>();

      // Category_01
      categoryTree.Add(DOWNLOAD_START,                CATEGORY_01);
      categoryTree.Add(DOWNLOAD_COMPLETE,             CATEGORY_01);
      categoryTree.Add(TOUCH_TO_START,                CATEGORY_01);
      categoryTree.Add(SERVER_JOIN,                   CATEGORY_01);
      categoryTree.Add(CHARACTER_CREATE,              CATEGORY_01);
      categoryTree.Add(CHARACTER_ID_CREATE,           CATEGORY_01);
      categoryTree.Add(GAME_START,                    CATEGORY_01);
      categoryTree.Add(TUTORIAL_01_ACCEPT,            CATEGORY_01);

      // Category_02
      categoryTree.Add(TUTORIAL_02_01_ACCEPT,         CATEGORY_02);
      categoryTree.Add(TUTORIAL_02_01_COMPLETE,       CATEGORY_02);
      categoryTree.Add(TUTORIAL_02_02_ACCEPT,         CATEGORY_02);
      categoryTree.Add(TUTORIAL_02_02_COMPLETE,       CATEGORY_02);
      categoryTree.Add(TUTORIAL_02_03_ACCEPT,         CATEGORY_02);
      categoryTree.Add(TUTORIAL_02_03_01_COMPLETE,    CATEGORY_02);
      categoryTree.Add(TUTORIAL_02_03_02_COMPLETE,    CATEGORY_02);
      categoryTree.Add(TUTORIAL_02_04_ACCEPT,         CATEGORY_02);
      categoryTree.Add(TUTORIAL_02_04_COMPLETE,       CATEGORY_02);
      categoryTree.Add(TUTORIAL_02_05_ACCEPT,         CATEGORY_02);
      categoryTree.Add(TUTORIAL_02_05_COMPLETE,       CATEGORY_02);
      categoryTree.Add(QUEST_02_01_ACCEPT,            CATEGORY_02);

      // Category_03
      categoryTree.Add(TUTORIAL_03_01_SKIP,           CATEGORY_03);
      categoryTree.Add(TUTORIAL_03_01_COMPLETE,       CATEGORY_03);
    }

    /// <summary>
    /// Returns the category for name, or null when the name has no entry:
    /// GetCategory(TOUCH_TO_START) gives CATEGORY_01, while any unlisted string gives null.
    /// </summary>
    private static string GetCategory(string name)
    {
      if (null == categoryTree)
      {
        SetupCategory();
      }

      string ret = null;
      // On a miss, TryGetValue leaves ret as null, which TrackEvent treats as an unknown event.
      categoryTree.TryGetValue(name, out ret);

      return ret;
    }

    /// <summary>
    /// Sends a funnel event once. Calling TrackEvent(GAME_START) twice sends CATEGORY_01 with
    /// GAME_START and value 0 the first time. The second call returns early, because the first one
    /// stored 1 under that key.
    /// </summary>
    public static void TrackEvent(string name)
    {
      if (IsChecked(name))
      {
        return;
      }

      string parent = GetCategory(name);
      // Unknown names stop here, so they are neither sent nor marked as done, and every later call
      // repeats the same check and lookup.
      if (null == parent)
      {
        return;
      }

      TapjoyListener.TrackEvent(parent, name, 0L);

      // The flag is written only after the send call returns. If that call throws, no flag is set
      // and the event can be sent again later.
      PlayerPrefs.SetInt(name, 1);
    }

    private static bool IsChecked(string name)
    {
      // Any stored value other than 1, including the default 0 for a missing key, counts as not
      // yet sent.
      if (1 != PlayerPrefs.GetInt(name, 0))
      {
        return false;
      }

      return true;
    }
  }
}
