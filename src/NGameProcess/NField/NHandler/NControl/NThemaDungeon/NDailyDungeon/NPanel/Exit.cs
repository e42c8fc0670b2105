/*
 * Releasing the daily dungeon panel's exit control shows the exit confirmation popup through
 * Panel.SetActiveExitPopup(true); nothing is sent yet.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NPanel
{
  public class Exit : NBase.NObject.IHandler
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
      NGameProcess.NField.NFunction.NThemaDungeon.NDailyDungeon.Panel.SetActiveExitPopup(true);
    }
    #endregion IHandler
  }
}
