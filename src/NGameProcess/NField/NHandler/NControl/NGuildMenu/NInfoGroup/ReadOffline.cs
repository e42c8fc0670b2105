/*
 * Switches the guild member list to show every member, offline ones included. For each member with
 * no viewData yet, it sends QA_ReadOfflineView with that member's charNo; members that already
 * have it are not requested again. It then sets the list flags and refreshes the list.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
  public class ReadOffline : IHandler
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
      Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
      foreach (System.Collections.Generic.KeyValuePair<ulong, Logic.NFeature.Guild.Guilder> keyValuePair in guild.GuilderTree)
      {
        Logic.NFeature.Guild.Guilder guilder = keyValuePair.Value;
        if (guilder.viewData == null)
          Logic.NPerform.NGame.NGuild.QA_ReadOfflineView.Send(guilder.charNo);
      }
      infoGroup.ShowOffline = true;
      infoGroup.ShowGuilderType = NGameObject.NControl.NGuildMenu.InfoGroup.EShowGuilderType.All;
      NGameProcess.NField.NFunction.Guild.RefreshGuilderList();
    }
  }
}
