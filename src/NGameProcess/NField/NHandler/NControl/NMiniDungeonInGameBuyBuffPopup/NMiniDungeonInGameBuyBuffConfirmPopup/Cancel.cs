/*
 * Hides the buy buff confirmation popup without clearing its EnterData or totals. The selection in
 * the parent popup is unchanged, and the next Confirm click rebuilds the data.
 */
using NBase.NObject;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup.NMiniDungeonInGameBuyBuffConfirmPopup
{
  public class Cancel : IHandler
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
      control.BuyBuffConfirmPopup.gameObject.SetActive(false);
    }
  }
}
