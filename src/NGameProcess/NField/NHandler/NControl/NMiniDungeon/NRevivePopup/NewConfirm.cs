/*
 * Sends the mini dungeon revive request with the character's terrain index, truncated x position
 * and facing. The last argument is whether the buff freezer check icon is active in the hierarchy,
 * so NewBuffFreezerCheck's toggle decides it.
 */
using NBase.NObject;
using NGameObject.NObject;
using Logic.NPerform.NGame.NMiniDungeon;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeon.NRevivePopup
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
      Field field = NGameObject.NObject.Static.Instance.Field;
      bool activeInHierarchy = field.NewMiniDungeon.Control.RevivePopup.CheckIconObject.activeInHierarchy;
      NGameObject.NObject.NField.Agent pc = NGameObject.NObject.Static.Instance.Field.PC;
      QA_MinidungeonRevive.Send(pc.ActionNew.Walker.Terrain.Index, (int) pc.ActionNew.Walker.Absolute.x, pc.ActionNew.BaseDirection, activeInHierarchy);
    }
  }
}
