/*
 * Sends the mini dungeon enter request with the EnterData held by the info popup's buy confirm
 * popup. No popup is closed here, and the data is sent as it stands, so it must be filled before
 * this button is used.
 */
using NBase.NObject;
using NGameObject.NObject;
using Logic.NPerform.NGame.NMiniDungeon;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NBuyConfirmPopup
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
      NGameObject.NControl.NewMiniDungeonPopup control = NGameObject.NObject.Static.Instance.Field.NewMiniDungeonPopup.Control;
      QA_Enter.Send(control.InfoPopup.BuyConfirmPopup.EnterData);
    }
  }
}
