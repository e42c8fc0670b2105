/*
 * Limits the guild member list to online members by clearing ShowOffline and setting the Online
 * type, then refreshes the list; unlike ReadOffline, no server request is sent.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
  public class ShowOnline : IHandler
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
      NGameObject.NControl.NGuildMenu.InfoGroup infoGroup = Static.Instance.Field.GuildMenu.Control.InfoGroup;
      infoGroup.ShowOffline = false;
      infoGroup.ShowGuilderType = NGameObject.NControl.NGuildMenu.InfoGroup.EShowGuilderType.Online;
      NGameProcess.NField.NFunction.Guild.RefreshGuilderList();
    }
  }
}
