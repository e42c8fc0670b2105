/*
 * Sends the same return-position request as the exit popup's confirm, but directly, with no
 * confirmation popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NPanel
{
  public class Return : NBase.NObject.IHandler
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
