/*
 * Opens the skill window through the field's Skill function when the menu's skill button is
 * released; press, long press and hover do nothing.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NMenu
{
  public class Skill : IHandler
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
      global::NGameProcess.NField.NFunction.Skill.Open();
    }
  }
}
