/*
 * Moves the buff focus to the tapped icon. The icon that had focus is redrawn unselected, the
 * tapped icon from Temp.Key becomes the focus and is drawn selected, its description is shown, and
 * the icon cooldowns are refreshed.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using UIBase.NComponent;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
  public class SelectBuffIcon : IHandler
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
      GuildMenu control = NGameObject.NObject.Static.Instance.Field.GuildMenu.Control;
      // FocusBuffIndex is one-based: the stored value is one more than the IconList position.
      NGameObject.NControl.NGuildMenu.BuffIcon focusedIcon = control.InfoGroup.IconList[control.InfoGroup.FocusBuffIndex - 1];
      GuildBuff.SetSlot(focusedIcon, focusedIcon.flyweight, focusedIcon.index, false);
      NGameObject.NControl.NGuildMenu.BuffIcon key = (NGameObject.NControl.NGuildMenu.BuffIcon) UIBase.NComponent.Static.Instance.Temp.Key;
      control.InfoGroup.FocusBuffIndex = key.index;
      GuildBuff.SetSlot(key, key.flyweight, key.index, true);
      GuildBuff.SetDescriptionView(key, key.flyweight);
      GuildBuff.SetIconCoolTime();
    }
  }
}
