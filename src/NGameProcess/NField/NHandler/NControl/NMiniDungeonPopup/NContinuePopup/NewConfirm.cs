/*
 * Requests to continue the mini dungeon challenge only when the user has no party. While the user
 * is in a party, the cannot-enter notice is shown and nothing is sent.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction.NUI;
using Logic.NPerform.NGame.NMiniDungeon;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NContinuePopup
{
  public class NewConfirm : IHandler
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
      if (Logic.Static.Entity.User.Property.Player.Party != null)
      {
        SystemMessage.Notify("MiniDungeon_Enter_CannotEnterWhileParty");
      }
      else
      {
        QA_ContinueChallenge.Send();
        return;
      }
    }
  }
}
