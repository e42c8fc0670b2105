/*
 * On release, refreshes the beauty shop list and then calls Restore, in that order. The handler
 * stores no gender choice itself.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShop
{
  public class SelectFemale : NBase.NObject.IHandler
  {
    public SelectFemale()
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
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

      // 목록 갱신
      NGameProcess.NField.NFunction.BeautyShop.RefreshList();

      // 원복
      NGameProcess.NField.NFunction.BeautyShop.Restore();
    }
  }
}
