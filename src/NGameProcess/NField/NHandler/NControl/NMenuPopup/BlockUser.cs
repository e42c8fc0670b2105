/*
 * Only writes a click message for the block user entry to the Unity error log; the other input
 * callbacks are empty.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMenuPopup
{
  public class BlockUser : IHandler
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
      UnityEngine.Debug.LogError((object) "Click - Block User");
    }
  }
}
