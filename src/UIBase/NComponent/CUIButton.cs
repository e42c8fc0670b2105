/*
 * A touch button whose current state object comes from a shared updater singleton, starting at its
 * Init state. Pressed is true only while that object is the singleton's Pressed state. Its look
 * works in one of two modes: IsNewButton swaps sprite names on one UISprite, otherwise separate
 * Basic, Flash and Active GameObjects are toggled. Either mode falls back to scaling the transform
 * when no flash art is set. PlaySound fetches the click sound once through a flyweight asset
 * container and plays it through the scene sound.
 */
using UnityEngine;
using NBase.NObject;

namespace UIBase.NComponent
{
  public class CUIButton : TouchBox
  {
    public enum ETouchEvent
    {
      Event_Custom = 0,
      Event_List_1,
      Event_List_2,
      Event_List_3,
      Event_List_4,
      Event_Ok, // 확인
      Event_Close, // 닫기
      Event_1,
      Event_2,
      Event_3,
      Event_4,
      Event_5,
      Event_6,
      Event_7,
      Event_8,
      Event_9,
      Event_10
    }

    public string soundPath = "Sound/UI/BtMouseClick";

    bool isActive;

    public GameObject Basic;
    public GameObject Flash;
    public GameObject Active;
    public GameObject InActive;

    public bool CheckSwipeRegion = false;
    public enum ETouch { None, Press, Hover, Release };
    /// <summary>
    /// A state object receives the touch phase, finger index and this button on each Detect call.
    /// </summary>
    public interface IState { void Detect(ETouch touch, int fingerIndex, CUIButton input); }

    NBase.NObject.NFlyweight.Asset soundAssetFlyweight;

    public Vector3 originScale = new Vector3(1f, 1f, 1f);
    public Vector3 flashScale = new Vector3(1.1f, 1.1f, 1f);

    BoxCollider collider;

    public bool IsActive
    {
      get
      {
        return isActive;
      }
    }

    CUIButton.IState state;

    public CUIButton() : base()
    {
      this.state = NBase.NProcess.NUpdater.NButton.Static.Instance.Init;
    }

    public void Awake()
    {
      CaptureCollider();
    }

    public void CaptureCollider()
    {
      // Only the first call looks up the BoxCollider. If none is found, SetState leaves collider
      // handling out.
      if (null != collider) return;
      collider = GetComponent<BoxCollider>();
    }

    public bool LongDown { get; set; }
    public int PressTick { get; set; }

    bool allowHoverPress = false; // hover 될때 press가 동작하도록 지시한다.
    public void EnableHoverPress()
    {
      allowHoverPress = true;
    }

    public IHandler Handler { set; get; }
    public IEHandler EHandler { set; get; }

    // for update strategy and event container
    public bool IsNewButton = false;
    public bool MakePixelPerfect = false;
    public UISprite Sprite;
    public string BasicIcon;
    public string FlashIcon;
    public string ActiveIcon;
    public int EventGroup;
    public int EventIndex;
    public ETouchEvent EventType;
    public string EventStr = string.Empty;
    public string EventString()
    {
      // A non-custom type returns its enum name, so Event_Ok gives "Event_Ok". Only Event_Custom
      // returns EventStr.
      if (EventType != ETouchEvent.Event_Custom) return EventType.ToString();
      return EventStr;
    }

    public IState State
    {
      get { return state; }
      set { state = value; }
    }
    public bool Pressed
    {
      get
      {
        // The comparison is by reference against the shared singleton's Pressed object.
        if (State == NBase.NProcess.NUpdater.NButton.Static.Instance.Pressed) return true;
        return false;
      }
    }

    object _key;
    public object Key { get { return _key; } }
    public void SetReturnKey(object key)
    {
      this._key = key;
    }

    public bool AllowHoverPress
    {
      get
      {
        return allowHoverPress;
      }
    }

    public void InitState()
    {
      if (IsNewButton)
      {
        Sprite.spriteName = BasicIcon;
        if (MakePixelPerfect)
          Sprite.MakePixelPerfect();

        gameObject.transform.localScale = originScale;
      }
      else
      {
        if (null != Basic) Basic.SetActive(true);
        if (null != Flash) Flash.SetActive(false);
        if (null != Active) Active.SetActive(false);

        gameObject.transform.localScale = originScale;
      }
    }

    public void ShowFlash(bool isShow)
    {
      if (IsNewButton)
      {
        // With no flash sprite name, flash is shown by scaling to flashScale (1.1 in x and y by
        // default) and undone by returning to originScale.
        if (string.IsNullOrEmpty(FlashIcon))
        {
          if (isShow)
          {
            if (null != this) gameObject.transform.localScale = flashScale;
          }
          else {
            if (null != this) gameObject.transform.localScale = originScale;
          }
        }
        else
        {
          if (isShow) Sprite.spriteName = FlashIcon;
          else Sprite.spriteName = BasicIcon;

          if (MakePixelPerfect)
            Sprite.MakePixelPerfect();
        }

        return;
      }
      // Old-style buttons with no Flash object use the same scale fallback.
      if (null == Flash)
      {
        if (isShow)
        {
          if (null != this) gameObject.transform.localScale = flashScale;
        }
        else {
          if (null != this) gameObject.transform.localScale = originScale;
        }
        return;
      }

      // While flashing, only the object for the current activity is hidden: Active when isActive,
      // otherwise Basic. Each SetActive runs only when the visibility actually differs from the
      // target.
      if (isActive)
      {
        if (isShow == Active.activeInHierarchy) Active.SetActive(!isShow);
      }
      else
      {
        if (isShow == Basic.activeInHierarchy) Basic.SetActive(!isShow);
      }

      if (!isShow == Flash.activeInHierarchy) Flash.SetActive(isShow);
    }

    public void SetState(bool isActive, bool activeCollider = true)
    {
      this.isActive = isActive;
      // The collider can stay enabled for the active look or be turned off with activeCollider
      // false, independently of isActive.
      if (null != collider) collider.enabled = activeCollider;

      if (IsNewButton)
      {
        if (isActive) Sprite.spriteName = ActiveIcon;
        else Sprite.spriteName = BasicIcon;

        if (MakePixelPerfect)
          Sprite.MakePixelPerfect();
      }
      else
      {
        // Basic is toggled before the Active null check, so an old-style button without Active
        // still hides Basic when made active.
        Basic.SetActive(!isActive);
        if (null == Active) return;
        Active.SetActive(isActive);
      }
    }

    public void PlaySound()
    {
      // The flyweight is requested on first use and then cached. An empty soundPath returns
      // without playing. A null result from Insert also skips playing and is requested again on
      // the next call.
      if (null == soundAssetFlyweight)
      {
        if (string.IsNullOrEmpty(soundPath)) return;
        soundAssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(soundPath, true);
      }
      if (null == soundAssetFlyweight) return;

      NBase.NObject.Static.Instance.SceneSound.PlayUI(soundAssetFlyweight);
    }
  }
}
