/*
 * Closes the guild menu and opens the banquet popup. OnUp unloads GuildMenu and clears the field
 * before the popup check, so the menu closes even when a banquet popup already exists. The load
 * callback checks the loaded object, enables it, assigns the open and close handlers, and fills
 * the popup with RefreshBanquet.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
  public class StartBanquet : IHandler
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
      Loader<GuildMenu>.Unload(field.GuildMenu);
      field.GuildMenu = (GuildMenu) null;
      // If a banquet popup already exists, only the menu closes and nothing new is loaded.
      if (field.GuildBanquetPopup != null)
        return;
      field.GuildBanquetPopup = Loader<GuildBanquetPopup>.Load(new Loader<GuildBanquetPopup>.LoadSuccess(StartBanquet.LoadCompleteGuildBanquetPopup));
    }

    public static void LoadCompleteGuildBanquetPopup(GuildBanquetPopup objectControl)
    {
      NGameObject.NObject.Field field = Static.Instance.Field;
      Swift.Infra.Trace.Assert((object) objectControl == (object) field.GuildBanquetPopup);
      field.GuildBanquetPopup.Control.Enable(true);
      Logic.NConfig.NLogic.TGuild guild = Logic.NConfig.Static.NLogic.Guild;
      field.GuildBanquetPopup.Control.OpenBanquet.Handler = new NGameProcess.NField.NHandler.NControl.NGuildBanquetPopup.StartBanquet();
      field.GuildBanquetPopup.Control.Close.Handler = new NGameProcess.NField.NHandler.NControl.NGuildBanquetPopup.Cloese();
      Logic.NFeature.Guild userGuild = Logic.Static.Entity.User.Property.Guilder.Guild;
      ulong charNo = Logic.Static.Entity.User.Property.Player.CharNo;
      // Runs after the handlers are assigned and the control is enabled, so the refresh works on a
      // ready popup.
      NGameProcess.NField.NFunction.Guild.RefreshBanquet();
    }
  }
}
