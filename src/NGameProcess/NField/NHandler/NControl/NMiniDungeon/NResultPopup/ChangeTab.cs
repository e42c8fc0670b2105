/*
 * Switches the new mini dungeon result popup to the tab whose key is held in the shared UI Temp
 * component. The clicked tab must have set Temp before OnUp runs. The popup's stored eTabType and
 * its Tab control are updated together, and then the game mini dungeon event is raised with the
 * same tab.
 */
using NBase.NObject;
using NGameObject.NControl.NMiniDungeon;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NMiniDungeon;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeon.NResultPopup
{
  public class ChangeTab : IHandler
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
      // Key is read as an int and cast to ETab, so it must match an ETab member.
      NGameObject.NControl.NMiniDungeon.NewResultPopup.ETab keyType = (NGameObject.NControl.NMiniDungeon.NewResultPopup.ETab) (int) UIBase.NComponent.Static.Instance.Temp.Key;
      NGameObject.NControl.NMiniDungeon.NewResultPopup resultPopup = NGameObject.NObject.Static.Instance.Field.NewMiniDungeon.Control.ResultPopup;
      resultPopup.eTabType = keyType;
      resultPopup.Tab.Change((int) keyType);
      Logic.NEvent.Static.GameMiniDungeon.OnResultPopupChangeTab(keyType);
    }
  }
}
