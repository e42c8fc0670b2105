/*
 * Sends the buy buff request with the EnterData filled by the parent popup's Confirm handler, then
 * closes the in-game buy buff popup. The data is not rebuilt here, so that handler must have run
 * first.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NMiniDungeon;
using Logic.NPerform.NGame.NMiniDungeon;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup.NMiniDungeonInGameBuyBuffConfirmPopup
{
  public class Confirm : IHandler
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
      NGameObject.NControl.MiniDungeonInGameBuyBuffPopup control = NGameObject.NObject.Static.Instance.Field.MiniDungeonInGameBuyBuffPopup.Control;
      QA_InGameBuyBuff.Send(control.BuyBuffConfirmPopup.EnterData);
      MiniDungeon.OnMiniDungeonInGameBuyBuffPopupClose();
    }
  }
}
