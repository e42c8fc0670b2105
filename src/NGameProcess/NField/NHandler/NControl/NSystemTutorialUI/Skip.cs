/*
 * Opens the system tutorial skip popup when the active subject allows skipping and its page isn't
 * Pending. With no active subject or page, the tutorial UI is closed instead; when UseSkip is
 * false or the page is Pending, the release is ignored.
 */
namespace NGameProcess.NField.NHandler.NControl.NSystemTutorialUI
{
  public class Skip : NBase.NObject.IHandler
  {
    #region Private Properties
    private bool TouchLock { get; set; }
    #endregion Private Properties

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

      NGameObject.NObject.NField.SystemTutorial systemTutorial
        = field.SystemTutorial;

      if (null == systemTutorial.ActiveSubject
        || null == systemTutorial.ActiveSubject.Page)
      {
        NGameProcess.NField.NFunction.SystemTutorial.CloseUI();
        return;
      }

      if (false == systemTutorial.ActiveSubject.Flyweight.UseSkip.Value)
      {
        return;
      }

      if (true == systemTutorial.ActiveSubject.Page.Pending)
      {
        return;
      }

      NGameProcess.NField.NFunction.SystemTutorialSkipPopup.OpenSystemTutorialSkipPopup();
    }

    #endregion IHandler
  }
}
