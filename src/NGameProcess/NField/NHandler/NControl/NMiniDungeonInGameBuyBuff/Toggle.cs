/*
 * Expands or collapses the buff list on the main interface's mini dungeon buy buff panel.
 * ListSet's activeInHierarchy decides the direction, and the toggle button state is set to match
 * the new visibility. If a parent of ListSet is inactive, the list counts as hidden, so a click
 * activates it.
 */
using NBase.NObject;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuff
{
  public class Toggle : IHandler
  {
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
      Field field = NGameObject.NObject.Static.Instance.Field;
      NGameObject.NControl.NMainInterface.MiniDungeonInGameBuyBuff miniDungeonInGameBuyBuff = field.MainInterface.Control.MiniDungeonInGameBuyBuff;
      if (miniDungeonInGameBuyBuff.ListSet.activeInHierarchy)
      {
        miniDungeonInGameBuyBuff.ListSet.SetActive(false);
        miniDungeonInGameBuyBuff.ToggleButton.SetState(false, true);
      }
      else
      {
        miniDungeonInGameBuyBuff.ListSet.SetActive(true);
        miniDungeonInGameBuyBuff.ToggleButton.SetState(true, true);
      }
    }
  }
}
