/*
 * Closes the new mini dungeon popup through the MiniDungeon function when the continue popup's
 * cancel button is released.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction.NMiniDungeon;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NContinuePopup
{
  public class NewCancel : IHandler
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
      MiniDungeon.OnNewMiniDungeonPopupClose();
    }
  }
}
