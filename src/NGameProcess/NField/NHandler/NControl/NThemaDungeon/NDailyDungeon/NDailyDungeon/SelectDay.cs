/*
 * Selects the weekday stored in Temp.Key, echoing its name to the console first.
 */
using System;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NDailyDungeon.NDailyDungeon
{
  public class SelectDay : NBase.NObject.IHandler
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
      // This is an unboxing cast: Temp.Key must hold a boxed DayOfWeek, or the cast throws.
      DayOfWeek dayOfWeek = (DayOfWeek)UIBase.NComponent.Static.Instance.Temp.Key;

      Logic.Static.Console.Show(dayOfWeek.ToString());
      NGameProcess.NField.NFunction.NThemaDungeon.NDailyDungeon.DailyDungeon.SelectDay(dayOfWeek);
    }

    #endregion IHandler
  }
}
