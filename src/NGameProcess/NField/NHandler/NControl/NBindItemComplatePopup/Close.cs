/*
 * Closing the bind completion popup ends the whole bind flow in order: the completion popup, the
 * send popup, the item selection popup, then the bind item popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NBindItemComplatePopup
{
  public class Close : NBase.NObject.IHandler
  {
    public Close()
    {
    }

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
      NGameProcess.NField.NFunction.BindItem.ComplatePopupClose();
      NGameProcess.NField.NFunction.BindItem.SendPopupClose();
      NGameProcess.NField.NFunction.BindItem.SelectItemClose();
      NGameProcess.NField.NFunction.BindItem.Close();
    }
  }
}
