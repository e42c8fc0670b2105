/*
 * Gives up the mini dungeon. It closes both the dungeon UI and the exit popup, clears the player's
 * mini dungeon property, sends CN_Giveup and then a respawn request at the character's terrain,
 * truncated x and facing. It differs from the result popup's NewConfirm only in also closing the
 * exit popup and sending CN_Giveup instead of CN_ResultConfirm.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameProcess.NField.NFunction.NMiniDungeon;
using Logic.NPerform.NGame.NMiniDungeon;
using Logic.NPerform.NGame.NWorld;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonExitPopup
{
  public class BtnExitPopupConfirm : IHandler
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
      pc.LogicAgent.Property.MiniDungeon.Clear();
      CN_Giveup.Send();
      CQ_Respawn.Send(pc.ActionNew.Walker.Terrain.Index, (int) pc.ActionNew.Walker.Absolute.x, pc.ActionNew.BaseDirection, false);
    }
  }
}
