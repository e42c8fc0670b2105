/*
 * Routes button events from the OX quiz popups and interface. OnUp switches on EventGroup, read as
 * a BtnGroupIndex, to one method per group, and each method acts on the EventStr name. Unknown
 * groups and unknown names do nothing. The actions call OxQuizFunc or the quiz dungeon. The three
 * close helpers unload the Field's PopupControl, OxQuizInvite or OxQuizInterface and clear the
 * reference, each doing nothing when it is already null.
 */
using Logic;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;
using Swift.Infra;
using NGameProcess.NField.NFunction.NOxQuiz;
using NGameProcess.NField.NFunction.NThemaDungeon;
using NGameProcess.NField.NFunction.NStrategy.NThemaDungeon;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NPopupControl
{
  //======================================================================
  //
  // OxQuiz Popup Button
  //
  //======================================================================
  public class OxQuizBtn : NBase.NObject.IEHandler
  {
    /// <summary>
    /// These are the EventGroup values the UI sends. OnUp compares against them as ints, so
    /// renumbering a member changes which method handles a button.
    /// </summary>
    public enum BtnGroupIndex
    {
      Popup_Open = 0,
      Popup_Exit = 1,
      Popup_Invite = 2,
      If_Default = 3,
      If_Waiting = 4,
      If_InGame = 5,
      Popup_Reward = 6,
      Popup_RewardInfo = 7,
    }

    //======================================================================
    // 생성자
    //======================================================================

    public OxQuizBtn()
    {
      // Nothing.
    }

    //======================================================================
    // 누르기 처리
    //======================================================================
    public void OnDown(int EventGroup, string EventStr, int EventIndex)
    {
    }

    //======================================================================
    // 롱다운 처리
    //======================================================================
    public void OnLongDown(int EventGroup, string EventStr, int EventIndex)
    {
    }

    //======================================================================
    // 호버 처리
    //======================================================================
    public void OnHover(int EventGroup, string EventStr, int EventIndex)
    {
    }

    //======================================================================
    // 놓기 처리
    //======================================================================
    public void OnUp(int EventGroup, string EventStr, int EventIndex)
    {
      // Groups If_Waiting and If_InGame reach methods with empty bodies, so their buttons have no
      // effect.
      switch (EventGroup)
      {
        case (int)BtnGroupIndex.Popup_Open:
          { Btn_Group_Popup_Open(EventStr, EventIndex); break; }
        case (int)BtnGroupIndex.Popup_Exit:
          { Btn_Group_Popup_Exit(EventStr, EventIndex); break; }
        case (int)BtnGroupIndex.Popup_Invite:
          { Btn_Group_Popup_Invite(EventStr, EventIndex); break; }
        case (int)BtnGroupIndex.If_Default:
          { Btn_Group_If_Default(EventStr, EventIndex); break; }
        case (int)BtnGroupIndex.If_Waiting:
          { Btn_Group_If_Waiting(EventStr, EventIndex); break; }
        case (int)BtnGroupIndex.If_InGame:
          { Btn_Group_If_InGame(EventStr, EventIndex); break; }
        case (int)BtnGroupIndex.Popup_Reward:
          { Btn_Group_Popup_Reward(EventStr, EventIndex); break; }
        case (int)BtnGroupIndex.Popup_RewardInfo:
          { Btn_Group_Popup_RewardInfo(EventStr, EventIndex); break; }
        default:
          { return; }
      }
    }

    /// <summary>
    /// Btn_Group_Popup_Open
    /// </summary>
    public void Btn_Group_Popup_Open(string EventStr, int EventIndex)
    {
      // Close pauses the quiz dungeon before closing the popup. Exit closes without pausing. Ok
      // moves to the waiting room first, then closes.
      if (EventStr.Equals("Event_Close"))
      {
        Field Field = Static.Instance.Field;

        Field.QuizDungeon.SetPause();
        PopupControl_Close();
      }
      else if (EventStr.Equals("Event_Exit"))
      {
        PopupControl_Close();
      }
      else if (EventStr.Equals("Event_Ok"))
      {
        OxQuizFunc.goWaitingroom();
        PopupControl_Close();
      }
    }

    /// <summary>
    /// Btn_Group_Popup_Exit
    /// </summary>
    public void Btn_Group_Popup_Exit(string EventStr, int EventIndex)
    {
      // Close and Exit both just close the popup; only Ok leaves the quiz.
      if (EventStr.Equals("Event_Close"))
      {

        PopupControl_Close();
      }
      else if (EventStr.Equals("Event_Exit"))
      {
        PopupControl_Close();
      }
      else if (EventStr.Equals("Event_Ok"))
      {
        // Leaving runs goExit, then closes the popup and the whole quiz interface. It then looks
        // up the strategy for the user's current theme dungeon flyweight and calls
        // ChangeMainUI(false) on it.
        OxQuizFunc.goExit();
        PopupControl_Close();
        Interface_Close();
        var themDungeon = NGameProcess.NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(Logic.Static.Entity.User.ThemaDungeon.Flyweight);
        themDungeon.ChangeMainUI(false);
      }
    }

    /// <summary>
    /// Btn_Group_Popup_Invite
    /// </summary>
    public void Btn_Group_Popup_Invite(string EventStr, int EventIndex)
    {
      // Close pauses the quiz dungeon and closes both the invite and the interface. Ok opens the
      // event and closes only the invite.
      if (EventStr.Equals("Event_Close"))
      {
        Field Field = Static.Instance.Field;

        Field.QuizDungeon.SetPause();
        Invite_Close();
        Interface_Close();
      }
      else if (EventStr.Equals("Event_Ok"))
      {
        OxQuizFunc.OxEventOpen();
        Invite_Close();
      }
    }

    /// <summary>
    /// Btn_Group_If_Default
    /// </summary>
    public void Btn_Group_If_Default(string EventStr, int EventIndex)
    {
      // Event_GoMain leaves the OX event, and Event_RewardInfo opens the reward info view; other
      // names are ignored.
      if (EventStr.Equals("Event_GoMain"))
      {
        OxQuizFunc.OxEventExit();
      }
      else if (EventStr.Equals("Event_RewardInfo"))
      {
        OxQuizFunc.oxQuiz_Interface_Open_RewardInfo();
      }
    }

    /// <summary>
    /// Btn_Group_If_Waiting
    /// </summary>
    public void Btn_Group_If_Waiting(string EventStr, int EventIndex)
    {
    }

    /// <summary>
    /// Btn_Group_If_InGame
    /// </summary>
    public void Btn_Group_If_InGame(string EventStr, int EventIndex)
    {
    }

    /// <summary>
    /// Btn_Group_Popup_Reward
    /// </summary>
    public void Btn_Group_Popup_Reward(string EventStr, int EventIndex)
    {
      // Only Ok is handled: the reward view closes, then the interface is unloaded.
      if (EventStr.Equals("Event_Ok"))
      {
        OxQuizFunc.oxQuiz_Interface_Close_Reward();
        Interface_Close();
      }
    }

    /// <summary>
    /// Btn_Group_Popup_RewardInfo
    /// </summary>
    public void Btn_Group_Popup_RewardInfo(string EventStr, int EventIndex)
    {
      // Close and Ok have the same effect here.
      if (EventStr.Equals("Event_Close"))
      {
        OxQuizFunc.oxQuiz_Interface_Close_RewardInfo();
      }
      else if (EventStr.Equals("Event_Ok"))
      {
        OxQuizFunc.oxQuiz_Interface_Close_RewardInfo();
      }
    }

    //----==--------=---===-------=-------===---===---===---===---===---===---===---===--
    // 기능을 수행하는 함수
    //----==--------=---===-------=-------===---===---===---===---===---===---===---===--
    /// <summary>
    /// PopupControl_Close 
    /// </summary>
    public void PopupControl_Close()
    {
      Field field = Static.Instance.Field;
      // The null check lets this run when no popup is open. Afterwards Field.PopupControl is null
      // in both cases.
      if (field.PopupControl != null)
      {
        Loader<NGameObject.NObject.NField.NControl.PopupControl>.Unload(field.PopupControl);
        field.PopupControl = null;
      }
    }

    /// <summary>
    /// Invite_Close 
    /// </summary>
    public static void Invite_Close()
    {
      // This helper is static, unlike the other two, so it can be called without an OxQuizBtn
      // instance.
      Field field = Static.Instance.Field;
      if (field.OxQuizInvite != null)
      {
        Loader<NGameObject.NObject.NField.NControl.OxQuizInvite>.Unload(field.OxQuizInvite);
        field.OxQuizInvite = null;
      }
    }

    /// <summary>
    /// Interface_Close 
    /// </summary>
    public void Interface_Close()
    {

      Field field = Static.Instance.Field;
      if (field.OxQuizInterface != null)
      {
        // allClose runs on the control before unloading, while Control is still reachable through
        // Field.
        field.OxQuizInterface.Control.allClose();

        Loader<NGameObject.NObject.NField.NControl.OxQuizInterface>.Unload(field.OxQuizInterface);
        field.OxQuizInterface = null;
      }
    }
  }
}
