/*
 * Opens CristalCharge when the in-game buy buff popup's buy-cash button is released; press, long
 * press and hover are ignored.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction.NMiniDungeon;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup
{
  public class BuyCash : IHandler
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
      CristalCharge.Open();
    }
  }
}
