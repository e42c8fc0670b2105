/*
 * Leaves the mini dungeon by closing the dungeon UI and the exit popup and sending a respawn
 * request at the character's position. Unlike BtnExitPopupConfirm, it neither clears the player's
 * mini dungeon property nor sends a give-up message.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameProcess.NField.NFunction.NMiniDungeon;
using Logic.NPerform.NGame.NWorld;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonExitPopup
{
  public class BtnGoOut : IHandler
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
      MiniDungeon.OnMiniDungeonExitClose();
      Agent pc = NGameObject.NObject.Static.Instance.Field.PC;
      CQ_Respawn.Send(pc.ActionNew.Walker.Terrain.Index, (int) pc.ActionNew.Walker.Absolute.x, pc.ActionNew.BaseDirection, false);
    }
  }
}
