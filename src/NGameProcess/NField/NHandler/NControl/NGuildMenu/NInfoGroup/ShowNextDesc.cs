/*
 * Toggles the next-description panel. Close and CloseMoving both switch to OpenMoving; any other
 * state switches to CloseMoving, so a tap while the panel is closing reverses it.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
  public class ShowNextDesc : IHandler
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
      GuildMenu control = Static.Instance.Field.GuildMenu.Control;
      NGameObject.NControl.NGuildMenu.InfoGroup.ENextDescType nextDescType = control.InfoGroup.GetNextDescType();
      if (nextDescType == NGameObject.NControl.NGuildMenu.InfoGroup.ENextDescType.Close)
        control.InfoGroup.SetNextDescType(NGameObject.NControl.NGuildMenu.InfoGroup.ENextDescType.OpenMoving);
      else if (nextDescType == NGameObject.NControl.NGuildMenu.InfoGroup.ENextDescType.CloseMoving)
        control.InfoGroup.SetNextDescType(NGameObject.NControl.NGuildMenu.InfoGroup.ENextDescType.OpenMoving);
      else
        control.InfoGroup.SetNextDescType(NGameObject.NControl.NGuildMenu.InfoGroup.ENextDescType.CloseMoving);
    }
  }
}
