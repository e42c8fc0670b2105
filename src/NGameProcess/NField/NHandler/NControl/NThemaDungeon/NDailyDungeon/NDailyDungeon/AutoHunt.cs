/*
 * Releasing the daily dungeon's auto-hunt control calls DailyDungeon.Close and does nothing else.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NDailyDungeon
{
  public class AutoHunt : NBase.NObject.IHandler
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
      NGameProcess.NField.NFunction.NThemaDungeon.NDailyDungeon.DailyDungeon.Close();
    }

    #endregion IHandler
  }
}
