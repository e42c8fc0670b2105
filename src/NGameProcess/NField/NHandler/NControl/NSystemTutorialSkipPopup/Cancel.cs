/*
 * Releasing cancel in the system tutorial skip popup only closes that popup, leaving the active
 * tutorial untouched.
 */
namespace NGameProcess.NField.NHandler.NControl.NSystemTutorialSkipPopup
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
      NGameProcess.NField.NFunction.SystemTutorialSkipPopup.CloseSystemTutorialSkipPopup();
    }

    #endregion IHandler
  }
}
