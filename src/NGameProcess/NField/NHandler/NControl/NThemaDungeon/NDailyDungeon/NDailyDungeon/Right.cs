/*
 * Releasing the right arrow calls DailyDungeon.MoveRightList to move the daily dungeon list; this
 * handler keeps no state.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NDailyDungeon
{
  public class Right : NBase.NObject.IHandler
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
      NGameProcess.NField.NFunction.NThemaDungeon.NDailyDungeon.DailyDungeon.MoveRightList();
    }

    #endregion IHandler
  }
}
