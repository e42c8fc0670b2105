/*
 * Confirms skipping the active system tutorial. A coroutine on the tutorial's MonoBehaviour runs
 * the current page's skip strategy, waits until the page stops being Pending, then completes the
 * subject. The skip popup is closed right after the coroutine starts.
 */
using System;
using System.Collections;
using NGameProcess.NField.NFunction.NStrategy.NSystemTutorial;
using NGameObject.NObject.NField;

namespace NGameProcess.NField.NHandler.NControl.NSystemTutorialSkipPopup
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
      NGameObject.NObject.NField.SystemTutorial systemTutorial = field.SystemTutorial;

      // StartCoroutine runs Routine up to its first yield at once, so the skip strategy has
      // already executed before the popup is closed below.
      systemTutorial.MonoBehaviour.StartCoroutine(Routine());
      
      NGameProcess.NField.NFunction.SystemTutorialSkipPopup.CloseSystemTutorialSkipPopup();
    }

    #endregion IHandler

    #region Private Methods

    private IEnumerator Routine()
    {
      NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
      NGameObject.NObject.NField.SystemTutorial systemTutorial = scene.SystemTutorial;

      if (null == systemTutorial.ActiveSubject)
      {
        NGameProcess.NField.NFunction.SystemTutorial.CloseUI();
        yield break;
      }

      NGameObject.NObject.NField.SystemTutorial.Subject.TPage page = systemTutorial.ActiveSubject.Page;

      if (false == page.Flyweight.Skip.Null)
      {
        try
        {
          IStrategy strategy = page.Flyweight.Skip.Command.Value as IStrategy;
          strategy.Execute(page.Flyweight.Skip.Args.Value);
        }
        catch (Exception ex)
        {
          // A failed strategy, including a command that isn't an IStrategy (the null from the as
          // cast throws on Execute), is logged and Pending is cleared, so the wait below ends and
          // the subject is still completed.
          Crittercism.LogHandledException(ex);
          UnityEngine.Debug.Log(ex.StackTrace);

          page.Pending = false;
        }
      }

      while (true == page.Pending)
      {
        yield return null;
      }

      NGameProcess.NField.NFunction.SystemTutorial.CompleteActiveSubject();
    }
    #endregion Private Methods
  }
}
