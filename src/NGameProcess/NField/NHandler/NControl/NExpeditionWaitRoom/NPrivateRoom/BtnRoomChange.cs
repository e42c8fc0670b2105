/*
 * Opens the room-change confirmation by showing RoomChangeObject. It then installs cancel and
 * confirm handlers on its two buttons and pushes the cancel button onto StackBackButton.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NPrivateRoom
{
    /// <summary>
    /// 호리병 방으로 변경
    /// </summary>
    public class BtnRoomChange : NBase.NObject.IHandler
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
            privateRoom.RoomChangeObject.SetActive(true);
            // New handler instances are assigned on every open, replacing whatever those buttons
            // held before.
            privateRoom.BtnRoomChangeCancel.Handler = new NRoomChange.BtnRoomChangeCancel();
            privateRoom.BtnRoomChangeConfirm.Handler = new NRoomChange.BtnRoomChangeConfirm();

            NGameObject.NControl.StackBackButton.Push(privateRoom.BtnRoomChangeCancel);
        }
    }
}
