/*
 * Opens GuildSimplePopup in its MoveAgit layout. OnUp does nothing if a simple popup already
 * exists. The load callback switches the popup's type and then assigns the confirm and cancel
 * handlers.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
  public class MoveAgit : IHandler
  {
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
      NGameObject.NObject.Field field = Static.Instance.Field;
      if (field.GuildSimplePopup != null)
        return;
      // The popup is stored as soon as the load starts, so the check above also blocks taps while
      // the load is still pending.
      field.GuildSimplePopup = Loader<GuildSimplePopup>.Load(new Loader<GuildSimplePopup>.LoadSuccess(MoveAgit.LoadCompleteGuildSimplePopup));
    }

    public static void LoadCompleteGuildSimplePopup(GuildSimplePopup objectControl)
    {
      NGameObject.NObject.Field field = Static.Instance.Field;
      field.GuildSimplePopup.Control.Enable(true);
      objectControl.Control.ChangeType(NGameObject.NControl.GuildSimplePopup.eType.MoveAgit);
      objectControl.Control.MoveAgit.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NGuildSimplePopup.MoveAgitConfirm();
      objectControl.Control.MoveAgit.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NGuildSimplePopup.MoveAgitCancle();
    }
  }
}
