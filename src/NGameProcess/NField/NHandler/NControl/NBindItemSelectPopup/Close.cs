/*
 * Closing item selection closes the selection popup. If the bind item popup still exists and no
 * unbind target is chosen, the bind flow closes as well; with a target chosen, the bind popup
 * stays open.
 */
namespace NGameProcess.NField.NHandler.NControl.NBindItemSelectPopup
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
      NGameProcess.NField.NFunction.BindItem.SelectItemClose();
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      if(field.BindItemPopup == null)
      {
        return;
      }

      if(field.BindItemPopup.UnBindTargetItem == null)
      {
        NGameProcess.NField.NFunction.BindItem.Close();
      }
      
    }
  }
}
