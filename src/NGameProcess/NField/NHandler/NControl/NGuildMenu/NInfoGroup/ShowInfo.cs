/*
 * Requests the mini profile for the tapped row. A member row sends its Guilder's charNo, but only
 * while the user is in a guild; otherwise a join-request row sends its Joiner's charNo. A row with
 * neither does nothing.
 */
using NBase.NObject;
using NGameObject.NControl.NGuildMenu;
using NGameObject.NObject;
using UIBase.NComponent;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
  public class ShowInfo : IHandler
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
      GuilderListItem guilderListItem = UIBase.NComponent.Static.Instance.Temp.Key as GuilderListItem;
      if (guilderListItem.Guilder != null)
      {
        Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
        if (guild == null)
          return;
        Logic.NPerform.NGame.NUser.QA_UserMiniView.Send(guilderListItem.Guilder.charNo);
      }
      else
      {
        if (guilderListItem.Joiner == null)
          return;
        Logic.NPerform.NGame.NUser.QA_UserMiniView.Send(guilderListItem.Joiner.charNo);
      }
    }
  }
}
