/*
 * Cancelling the Mulung Dojo exit popup calls MulungDojo.CloseExitPopup and sends nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NMulungDojo.NMulungDojoExitPopup
{
  public class Cancel : NBase.NObject.IHandler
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
      NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.CloseExitPopup();
    }

    #endregion IHandler
  }
}
