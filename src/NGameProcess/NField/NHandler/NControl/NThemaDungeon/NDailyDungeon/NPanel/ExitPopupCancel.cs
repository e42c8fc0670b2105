/*
 * Cancelling the exit popup hides it again through Panel.SetActiveExitPopup(false); no request is
 * sent.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NPanel
{
  public class ExitPopupCancel : NBase.NObject.IHandler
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
      NGameProcess.NField.NFunction.NThemaDungeon.NDailyDungeon.Panel.SetActiveExitPopup(false);
    }

    #endregion IHandler
  }
}
