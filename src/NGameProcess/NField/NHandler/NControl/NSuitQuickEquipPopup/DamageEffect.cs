/*
 * Releasing this control in the suit quick-equip popup opens the damage effect popup; the
 * quick-equip popup itself stays loaded.
 */
namespace NGameProcess.NField.NHandler.NControl.NSuitQuickEquipPopup
{
  public class DamageEffect : NBase.NObject.IHandler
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
      NGameProcess.NField.NFunction.DamageEffectPopup.Open();
    }

    #endregion IHandler

  }
}
