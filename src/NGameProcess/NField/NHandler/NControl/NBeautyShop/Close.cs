/*
 * Closes the beauty shop on release. If the random-effect object exists and its control reports
 * enabled, the release is ignored and the shop stays open.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShop
{
  using NGameProcess.NField.NFunction;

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
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      if (field.BeautyShopRandomEffect != null && field.BeautyShopRandomEffect.Control.IsEnabled())
      {
        return;
      }

      NGameProcess.NField.NFunction.BeautyShop.Close();
    }
  }
}
