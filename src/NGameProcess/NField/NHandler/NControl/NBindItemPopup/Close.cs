/*
 * A release on the bind item popup's close control ends the bind flow through BindItem.Close.
 */
namespace NGameProcess.NField.NHandler.NControl.NBindItemPopup
{
  using NGameProcess.NField.NFunction;
  using NGameProcess.NField.NFunction.NResource.NUI;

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
      NGameProcess.NField.NFunction.BindItem.Close();
    }
  }
}
