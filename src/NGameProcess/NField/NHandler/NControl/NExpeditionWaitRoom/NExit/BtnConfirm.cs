/*
 * Confirms leaving the wait room: sends a respawn request built from the player agent's position
 * and direction, then closes the wait room UI.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NExit
{
    /// <summary>
    /// 대기실 나가기 확인
    /// </summary>
    public class BtnConfirm : NBase.NObject.IHandler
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
            NGameObject.NObject.NField.Agent pc = NGameObject.NObject.Static.Instance.Field.PC;
            // The cast to int truncates toward zero, so an x of 12.7 is sent as 12 and -3.4 as -3.
            Logic.NPerform.NGame.NWorld.CQ_Respawn.Send(pc.ActionNew.Walker.Terrain.Index, (int)pc.ActionNew.Walker.Absolute.x, pc.ActionNew.BaseDirection, false);
            NGameObject.NObject.NField.NControl.ExpeditionWaitRoom.Close();
        }
    }
}
