/*
 * Returns the exit popup to its go-out view by hiding ExitPopupObject and activating
 * GoOutPopupObject. This reverses BtnExit.
 */
using NBase.NObject;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonExitPopup
{
  public class BtnExitPopupCancel : IHandler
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
      field.MiniDungeonExitPopup.Control.ExitPopupObject.SetActive(false);
      field.MiniDungeonExitPopup.Control.GoOutPopupObject.SetActive(true);
    }
  }
}
