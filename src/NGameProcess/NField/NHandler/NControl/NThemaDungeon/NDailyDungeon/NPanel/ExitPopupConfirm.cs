/*
 * Confirming the exit popup sends the return-position request; the popup is not hidden here.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NPanel
{
  public class ExitPopupConfirm : NBase.NObject.IHandler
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
      Logic.NPerform.NGame.NThemaDungeon.QA_ReturnPosition.Send();
    }

    #endregion IHandler
  }
}
