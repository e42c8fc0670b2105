/*
 * Builds the title scene's objects and moves it through a swappable state. The constructor relies
 * on the window created by its field initializer: it parents a new camera under the window form's
 * game object, creates a server refresh helper, and loads nine UI views into that form, wrapping
 * each in a controller exposed by a read-only property. Assigning State stores the new state, logs
 * it and runs its OnEntry. The constructor ends by matching the screen to the resolution
 * configured on the Main handler.
 */
using UnityEngine;

namespace NGameObject.NObject
{
  using NBase;
  using NControl = NGameObject.NObject.NTitle.NControl;

  public class Title : NBase.NObject.IScene
  {
    public interface IState
    {
      void OnEntry();
      IState OnUpdate();
    }

    IState state;
    public IState State
    {
      get { return state; }
      set
      {
        // The field is set before OnEntry runs, so code in OnEntry that reads State sees the new
        // state; assigning null clears it without any call, and assigning the same state again
        // runs OnEntry again.
        state = value;
        if (null != value)
        {
          Debug.Log("TitleState : "+value.ToString());
          value.OnEntry();
        }
      }
    }
    
    NControl.Title _title;
    NControl.TitlePopup _titlePopup;
    NControl.ServerJoin _serverJoin;
    NControl.SystemMsg _systemMsg;
    NControl.ChangeNationPopup _changeNationPopup;
    NControl.GstarOption _gstarOption;
    NControl.CBTCode _CBTCode;
    NControl.WifiWarningPopup _wifiWarningPopup;
    NControl.SimpleExitPopup _simpleExitPopup;

    public Window Window { get { return window; } }
    public NControl.Title TitleControl { get { return _title; } }
    public NControl.TitlePopup TitlePopup { get { return _titlePopup; } }
    public NControl.ServerJoin ServerJoin { get { return _serverJoin; } }
    public NControl.SystemMsg SystemMsg { get { return _systemMsg; } }
    public NControl.ChangeNationPopup ChangeNationPopup { get { return _changeNationPopup; } }
    public NControl.GstarOption GstarOption { get { return _gstarOption; } }
    public NControl.CBTCode CBTCode { get { return _CBTCode; } }
    public NControl.WifiWarningPopup WifiWarningPopup { get { return _wifiWarningPopup; } }
    public NControl.SimpleExitPopup SimpleExitPopup { get { return _simpleExitPopup; } }
    
    NTitle.Camera camera;
    public NTitle.Camera Camera { get { return camera; } }
    
    NTitle.ServerRefresh serverRefresh;
    public NTitle.ServerRefresh ServerRefresh { get { return serverRefresh; } }
    
    /// <summary>
    /// Field initializers run before the constructor body, so the window and its form already exist
    /// when the camera and UI views are attached to them.
    /// </summary>
    private Window window = new Window();
    
    public string LoginIDForToy { get; set; }
    
    public bool LoginProcessing { get; set; }
    public bool RequestToyLogin { get; set; }
    
    public Title()
    {
      RequestToyLogin = false;

      camera = new NTitle.Camera();
      camera.GameCamera.transform.parent = window.Form.GameEntity.GameObject.transform;
      
      serverRefresh = new NTitle.ServerRefresh();

      _title = new NControl.Title(window.Form.LoadUI<NGameObject.NControl.Title>());
      _titlePopup = new NControl.TitlePopup(window.Form.LoadUI<NGameObject.NControl.TitlePopup>("UI/NObject/V2/TitlePopup"));
      // The view loaded here is of type ServerJoin2, yet it is wrapped by the ServerJoin
      // controller.
      _serverJoin = new NControl.ServerJoin(window.Form.LoadUI<NGameObject.NControl.ServerJoin2>("UI/NObject/NServerJoin2/V2/ServerJoin"));
      _systemMsg = new NControl.SystemMsg(window.Form.LoadUI<NGameObject.NControl.SystemMsg>());
      _changeNationPopup = new NControl.ChangeNationPopup(window.Form.LoadUI<NGameObject.NControl.ChangeNationPopup>());
      _gstarOption = new NControl.GstarOption(window.Form.LoadUI<NGameObject.NControl.GstarOption>());
      _CBTCode = new NControl.CBTCode(window.Form.LoadUI<NGameObject.NControl.CBTCode>());
      _wifiWarningPopup = new NControl.WifiWarningPopup(window.Form.LoadUI<NGameObject.NControl.WifiWarningPopup>("UI/NObject/V2/WifiWarningPopup"));
      _simpleExitPopup = new NControl.SimpleExitPopup(window.Form.LoadUI<NGameObject.NControl.SimpleExitPopup>("UI/NObject/V2/SimpleExitPopup"));
      
      LoginProcessing = false;
      
      // The resolution changes only when a dimension differs: a 1920x1080 screen with 1280x720
      // configured is switched to 1280x720 full screen, while a screen that already matches is
      // left alone.
      if((Screen.width != Common.SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenWidth || Screen.height != Common.SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight))
        Screen.SetResolution(Common.SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenWidth, Common.SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight, true);
    }

    public void OnRelease() { }
  }
}
