/*
 * Selects a given daily dungeon: the day is set to today's weekday by server local time, then the
 * flyweight given at construction is focused.
 */
using System;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NDailyDungeon
{
  public class SelectBoss : NBase.NObject.IHandler
  {
    /// <summary>
    /// Fixed for each handler instance, so each boss entry needs its own SelectBoss.
    /// </summary>
    private Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight flyweight;

    public SelectBoss(Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight flyweight)
    {
      this.flyweight = flyweight;
    }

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
      DayOfWeek dayOfWeek = Swift.Infra.Clock.Static.ServerTime.LocalTime().DayOfWeek;

      NGameProcess.NField.NFunction.NThemaDungeon.NDailyDungeon.DailyDungeon.SelectDay(dayOfWeek);
      NGameProcess.NField.NFunction.NThemaDungeon.NDailyDungeon.DailyDungeon.FocusDungeon(flyweight);
    }
    
    #endregion IHandler
  }
}
