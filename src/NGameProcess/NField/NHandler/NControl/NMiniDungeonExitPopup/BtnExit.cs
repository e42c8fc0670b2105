/*
 * Shows the exit popup's exit confirmation view by activating ExitPopupObject and hiding
 * GoOutPopupObject. BtnExitPopupCancel reverses the swap.
 */
using NBase.NObject;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonExitPopup
{
  public class BtnExit : IHandler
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
      Field field = NGameObject.NObject.Static.Instance.Field;
      field.MiniDungeonExitPopup.Control.ExitPopupObject.SetActive(true);
      field.MiniDungeonExitPopup.Control.GoOutPopupObject.SetActive(false);
    }
  }
}
