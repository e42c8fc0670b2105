/*
 * Closes the mini dungeon exit popup through the MiniDungeon function when its cancel button is
 * released; the other callbacks are empty.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction.NMiniDungeon;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonExitPopup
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
      MiniDungeon.OnMiniDungeonExitClose();
    }
  }
}
