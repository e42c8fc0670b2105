/*
 * Releasing the daily dungeon's help control calls DailyDungeon.Close and does nothing else.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NDailyDungeon
{
  public class Help : NBase.NObject.IHandler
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
