/*
 * Hides RoomChangeObject, the confirmation BtnRoomChange shows, without sending any room-change
 * request; it reaches PrivateRoom through the field singleton, and its other callbacks are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NPrivateRoom.NRoomChange
{
    /// <summary>
    /// 호리병 방으로 변경 취소
    /// </summary>
    public class BtnRoomChangeCancel : NBase.NObject.IHandler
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
            NGameObject.NControl.NExpeditionWaitRoom.PrivateRoom privateRoom = NGameObject.NObject.Static.Instance.Field.ExpeditionWaitRoom.Control.PrivateRoom;
            privateRoom.RoomChangeObject.SetActive(false);
        }
    }
}
