/*
 * Releasing the daily dungeon window's close control calls DailyDungeon.Close, which does the
 * actual closing.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NDailyDungeon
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
      NGameProcess.NField.NFunction.NThemaDungeon.NDailyDungeon.DailyDungeon.Close();
    }

    #endregion IHandler
  }
}
