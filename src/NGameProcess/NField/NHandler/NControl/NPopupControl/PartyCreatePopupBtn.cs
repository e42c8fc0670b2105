/*
 * Drives the party creation popup. OnUp matches EventStr against fixed names. Close unloads the
 * popup, and Create sends QA_Create with the popup's invite and rest flags and then closes it. The
 * Rest and Invite events each flip one flag and repaint its pair of check sprites, button text
 * colours and notice lines. The flags live on the popup's Control, so Create sends whatever the
 * toggles last left there. TextList indexes the control's Text_List, and the two Color32 values
 * mark the selected and unselected option.
 */
using Logic;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;
using Swift.Infra;
using NGameObject.NControl.NPopupControl;
using UnityEngine;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NPopupControl
{
  //======================================================================
  //
  // Basic Popup Button
  //
  //======================================================================
  public class PartyCreatePopupBtn : NBase.NObject.IEHandler
  {
    /// <summary>
    /// Text colour for the selected option of a pair.
    /// </summary>
    public static readonly Color32 COLOR_ON = new Color32(238, 153, 44, 255);
    /// <summary>
    /// Text colour for the unselected option of a pair.
    /// </summary>
    public static readonly Color32 COLOR_OFF = new Color32(151, 134, 126, 255);

    /// <summary>
    /// These are positions in the popup's Text_List. Members take consecutive values from 0, so
    /// inserting one shifts every later index.
    /// </summary>
    public enum TextList
    {
      TitleBase = 0,
      TitleShadow,

      ASet_Title,
      BSet_Title,

      ASet_Notice,
      BSet_Notice,

      ASet_Btn_On,
      ASet_Btn_Off,
      BSet_Btn_On,
      BSet_Btn_Off,

      Btn_Create,

      ASet_Notice_Off,
      BSet_Notice_Off,

      Info,
    }

    public void OnDown(int EventGroup, string EventStr, int EventIndex)
    {
    }

    public void OnLongDown(int EventGroup, string EventStr, int EventIndex)
    {
    }

    public void OnHover(int EventGroup, string EventStr, int EventIndex)
    {
    }

    public void OnUp(int EventGroup, string EventStr, int EventIndex)
    {
      // Each name is tested in its own if rather than else-if. The On and Off variants call the
      // same toggle, so either button flips the flag instead of setting it to its own value.
      if (EventStr.Equals("Event_Close"))
      {
        close();
      }

      if (EventStr.Equals("Event_Create"))
      {
        Event_Create();
      }

      if (EventStr.Equals("Event_Rest_On"))
      {
        Event_Rest();
      }

      if (EventStr.Equals("Event_Rest_Off"))
      {
        Event_Rest();
      }

      if (EventStr.Equals("Event_Invite_On"))
      {
        Event_Invite();
      }

      if (EventStr.Equals("Event_Invite_Off"))
      {
        Event_Invite();
      }
    }

    public void close()
    {
      Field field = Static.Instance.Field;

      // Unloads the popup, then clears Field.PartyCreatePopup. Event_Create also ends here after
      // sending its request.
      Loader<NGameObject.NObject.NField.NControl.PartyCreatePopup>.Unload(field.PartyCreatePopup);

      field.PartyCreatePopup = (NGameObject.NObject.NField.NControl.PartyCreatePopup)null;
    }

    public void Event_Create()
    {
      Field field = Static.Instance.Field;

      // A missing popup or control ends the handler with no request sent.
      if (field.PartyCreatePopup == null || null == field.PartyCreatePopup.Control)
        return;

      var tControl = field.PartyCreatePopup.Control;

      // Invite flag goes first and rest flag second, as QA_Create.Send takes them. The popup
      // closes after sending.
      Logic.NPerform.NGame.NParty.QA_Create.Send(tControl.InviteCheck, tControl.RestCheck);

      close();
    }

    public void Event_Rest()
    {
      Field field = Static.Instance.Field;
      if (field.PartyCreatePopup == null || null == field.PartyCreatePopup.Control)
        return;

      var tControl = field.PartyCreatePopup.Control;

      // Flips RestCheck: true becomes false, false becomes true.
      if (tControl.RestCheck)
      {
        tControl.RestCheck = false;
      }
      else
      {
        tControl.RestCheck = true;
      }

      // Repaints the A set from the new value. When it is true, sprite 0 gets img-check and sprite
      // 1 img-check02, the On label turns COLOR_ON and the Off label COLOR_OFF, and the on notice
      // shows while the off notice is hidden. False mirrors each of these.
      if (tControl.RestCheck)
      {
        tControl.Sprite_List[0].spriteName = "img-check";
        tControl.Sprite_List[1].spriteName = "img-check02";

        tControl.Text_List[(int)TextList.ASet_Btn_On].SetColor(COLOR_ON);
        tControl.Text_List[(int)TextList.ASet_Btn_Off].SetColor(COLOR_OFF);

        tControl.Text_List[(int)TextList.ASet_Notice].SetActive(true);
        tControl.Text_List[(int)TextList.ASet_Notice_Off].SetActive(false);
      }
      else
      {
        tControl.Sprite_List[0].spriteName = "img-check02";
        tControl.Sprite_List[1].spriteName = "img-check";

        tControl.Text_List[(int)TextList.ASet_Btn_On].SetColor(COLOR_OFF);
        tControl.Text_List[(int)TextList.ASet_Btn_Off].SetColor(COLOR_ON);

        tControl.Text_List[(int)TextList.ASet_Notice].SetActive(false);
        tControl.Text_List[(int)TextList.ASet_Notice_Off].SetActive(true);
      }
    }

    public void Event_Invite()
    {
      Field field = Static.Instance.Field;
      if (field.PartyCreatePopup == null || null == field.PartyCreatePopup.Control)
        return;

      var tControl = field.PartyCreatePopup.Control;

      // Flips InviteCheck the same way Event_Rest flips RestCheck.
      if (tControl.InviteCheck)
      {
        tControl.InviteCheck = false;
      }
      else
      {
        tControl.InviteCheck = true;
      }

      // Same repaint as Event_Rest, but for the B set using sprites 2 and 3 and the BSet text
      // entries.
      if (tControl.InviteCheck)
      {
        tControl.Sprite_List[2].spriteName = "img-check";
        tControl.Sprite_List[3].spriteName = "img-check02";

        tControl.Text_List[(int)TextList.BSet_Btn_On].SetColor(COLOR_ON);
        tControl.Text_List[(int)TextList.BSet_Btn_Off].SetColor(COLOR_OFF);

        tControl.Text_List[(int)TextList.BSet_Notice].SetActive(true);
        tControl.Text_List[(int)TextList.BSet_Notice_Off].SetActive(false);
      }
      else
      {
        tControl.Sprite_List[2].spriteName = "img-check02";
        tControl.Sprite_List[3].spriteName = "img-check";

        tControl.Text_List[(int)TextList.BSet_Btn_On].SetColor(COLOR_OFF);
        tControl.Text_List[(int)TextList.BSet_Btn_Off].SetColor(COLOR_ON);

        tControl.Text_List[(int)TextList.BSet_Notice].SetActive(false);
        tControl.Text_List[(int)TextList.BSet_Notice_Off].SetActive(true);
      }
    }
  }
}
