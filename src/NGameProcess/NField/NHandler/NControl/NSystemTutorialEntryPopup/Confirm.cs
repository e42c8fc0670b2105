/*
 * Confirms the tutorial entry popup for its waypoint's subject. A subject with a StartCondition is
 * passed to ConfirmEntryPoint and the popup is closed; otherwise the popup is marked Pending and
 * the tutorial is started.
 */
namespace NGameProcess.NField.NHandler.NControl.NSystemTutorialEntryPopup
{
  public class Confirm : NBase.NObject.IHandler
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
        || null == field.SystemTutorialEntryPopup.Waypoint
        || field.SystemTutorialEntryPopup.Pending)
      {
        return;
      }

      if (null != field.SystemTutorialEntryPopup.Waypoint.Subject.StartCondition)
      {
        NGameProcess.NField.NFunction.SystemTutorialEntryPopup.ConfirmEntryPoint(
          field.SystemTutorialEntryPopup.Waypoint.Subject);
        NGameProcess.NField.NFunction.SystemTutorialEntryPopup.Close();
        return;
      }

      // Pending is set before starting, and it makes this handler and the popup's Close handler
      // ignore further releases.
      field.SystemTutorialEntryPopup.Pending = true;
      NGameProcess.NField.NFunction.SystemTutorial.StartSystemTutorial(
        field.SystemTutorialEntryPopup.Waypoint.Subject);
    }

    #endregion IHandler
  }
}
