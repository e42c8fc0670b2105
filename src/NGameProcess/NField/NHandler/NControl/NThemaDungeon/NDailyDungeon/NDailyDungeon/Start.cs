/*
 * Sends a start request for the daily dungeon flyweight currently held by the field's
 * DailyDungeon; with no flyweight set, the release does nothing and no message is shown.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NDailyDungeon
{
  public class Start : NBase.NObject.IHandler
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
      NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
      Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight 
        thema = scene.DailyDungeon.Flyweight;
      if (null == thema)
      {
        return;
      }

      Logic.NPerform.NGame.NThemaDungeon.NDailyDungeon.QA_Start.Send(thema);
    }

    #endregion IHandler
  }
}
