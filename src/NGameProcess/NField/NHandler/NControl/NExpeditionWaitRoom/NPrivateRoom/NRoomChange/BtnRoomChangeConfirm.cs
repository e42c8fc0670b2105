/*
 * Sends the room-change request through CN_RoomChange.Send on release and leaves RoomChangeObject
 * as it is; the other three callbacks are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NPrivateRoom.NRoomChange
{
    /// <summary>
    /// 호리병 방으로 변경 확인
    /// </summary>
    public class BtnRoomChangeConfirm : NBase.NObject.IHandler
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
            Logic.NPerform.NGame.NExpedition.CN_RoomChange.Send();
        }
    }
}
