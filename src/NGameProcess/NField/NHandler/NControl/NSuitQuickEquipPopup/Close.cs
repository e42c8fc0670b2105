/*
 * Closes the suit quick-equip popup by unloading it through the UI loader and clearing the field's
 * reference, so later code sees null for it.
 */
namespace NGameProcess.NField.NHandler.NControl.NSuitQuickEquipPopup
{
  public class Close : NBase.NObject.IHandler
  {
    #region IHandler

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
      NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.
        NControl.SuitQuickEquipPopup>.
        Unload
        (field.SuitQuickEquipPopup);
      field.SuitQuickEquipPopup = null;
    }

    #endregion IHandler
  }
}
