/*
 * Closes the in-game buy buff popup through the MiniDungeon function when its cancel button is
 * released.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction.NMiniDungeon;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup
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
      MiniDungeon.OnMiniDungeonInGameBuyBuffPopupClose();
    }
  }
}
