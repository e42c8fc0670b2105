/*
 * Confirms the new mini dungeon result. It closes the dungeon UI, clears the player's mini dungeon
 * property and sends the result confirmation. It then sends a respawn request using the
 * character's terrain index, x position and facing.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameProcess.NField.NFunction.NMiniDungeon;
using Logic.NPerform.NGame.NMiniDungeon;
using Logic.NPerform.NGame.NWorld;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeon.NResultPopup
{
  public class NewConfirm : IHandler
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
      MiniDungeon.OnNewMiniDungeonClose();
      Agent pc = NGameObject.NObject.Static.Instance.Field.PC;
      pc.LogicAgent.Property.MiniDungeon.Clear();
      CN_ResultConfirm.Send();
      // The x position is cast to int, so the fraction is dropped; for example, 12.7 becomes 12.
      CQ_Respawn.Send(pc.ActionNew.Walker.Terrain.Index, (int) pc.ActionNew.Walker.Absolute.x, pc.ActionNew.BaseDirection, false);
    }
  }
}
