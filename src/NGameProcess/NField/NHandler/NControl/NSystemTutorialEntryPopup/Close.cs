/*
 * Closes the system tutorial entry popup, but only when one is open and it is not Pending, so a
 * release after Confirm has set Pending is ignored.
 */
namespace NGameProcess.NField.NHandler.NControl.NSystemTutorialEntryPopup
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
      if (null == field.SystemTutorialEntryPopup
        || field.SystemTutorialEntryPopup.Pending)
      {
        return;
      }

      NGameProcess.NField.NFunction.SystemTutorialEntryPopup.Close();
    }

    #endregion IHandler
  }
}
