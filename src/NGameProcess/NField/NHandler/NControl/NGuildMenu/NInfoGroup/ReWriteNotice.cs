/*
 * Opens the notice-write popup to edit an existing guild notice. OnUp reads the tapped
 * NoticeListItem from Temp.Key and copies the notice's noticeNo and charNo into this handler
 * before loading. LoadComplete copies them into the popup control, marks it as a rewrite, clears
 * the text and opens the keyboard. CallbackInput then checks the length and copies typed text into
 * TextData and InputText.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NGuildMenu;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using Logic.NTable.NFlyweight.NGuild;
using UIBase.NComponent;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
  public class ReWriteNotice : IHandler
  {
    /// <summary>
    /// Both properties carry the notice's values from OnUp to LoadComplete, which runs on the same
    /// instance through the bound delegate.
    /// </summary>
    public ulong charNo { get; set; }

    public long noticeNo { get; set; }

    public void OnDown()
    {
    }

    public void OnLongDown()
    {
    }

    public void OnHover()
    {
    }

    public void OnUp()
    {
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      if (field.NoticeWritePopup != null)
        return;
      Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
      if (guild == null)
        return;
      NoticeListItem noticeListItem = UIBase.NComponent.Static.Instance.Temp.Key as NoticeListItem;
      // A list row with no notice attached opens nothing.
      if (noticeListItem.Notice == null)
        return;
      this.noticeNo = noticeListItem.Notice.noticeNo;
      this.charNo = noticeListItem.Notice.charNo;
      field.NoticeWritePopup = Loader<NGameObject.NObject.NField.NControl.NoticeWritePopup>.Load(new Loader<NGameObject.NObject.NField.NControl.NoticeWritePopup>.LoadSuccess(this.LoadComplete));
    }

    public void LoadComplete(NGameObject.NObject.NField.NControl.NoticeWritePopup objectControl)
    {
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      Swift.Infra.Trace.Assert((object) objectControl == (object) field.NoticeWritePopup);
      field.NoticeWritePopup.Control.Enable(true);
      field.NoticeWritePopup.Control.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NoticeWritePopup.WriteNotice();
      field.NoticeWritePopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NoticeWritePopup.Close();
      field.NoticeWritePopup.Control.InputButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NoticeWritePopup.Input();
      NGameObject.NControl.NGuildMenu.NoticeWritePopup control = NGameObject.NObject.Static.Instance.Field.NoticeWritePopup.Control;
      // Setting the flag to false together with the two rewrite numbers marks this popup as an
      // edit of an existing notice, not a new one.
      control.isNewWriteNotice = false;
      control.ReWritenoticeNo = this.noticeNo;
      control.ReWriteCharNo = this.charNo;
      // The old notice text is not copied in; editing starts from an empty field.
      control.TextData = string.Empty;
      control.InputText.SetText(string.Empty, false);
      NGameProcess.NStatic.Keyboard.Open(new NGameObject.NObject.NStatic.Keyboard.InputCallback(this.CallbackInput), true);
      StackBackButton.Push(field.NoticeWritePopup.Control.CancelButton);
    }

    public void CallbackInput(string text, bool isEnd)
    {
      NGameObject.NControl.NGuildMenu.NoticeWritePopup control = NGameObject.NObject.Static.Instance.Field.NoticeWritePopup.Control;
      // Text longer than MaxNoticeLength is rejected with a message, and TextData and InputText
      // keep their previous value; for example, with a limit of 100, a 101-character text is
      // refused.
      if (text != null && text.Length > Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MaxNoticeLength.Value)
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_CanNotInput");
      }
      else
      {
        CUIText inputText = control.InputText;
        // Null, empty, or a single backspace character clears both the stored text and the shown
        // text.
        if (string.IsNullOrEmpty(text) || text == "\b")
        {
          text = string.Empty;
          control.TextData = string.Empty;
        }
        else
          control.TextData = text;
        inputText.SetText(text, false);
      }
    }
  }
}
