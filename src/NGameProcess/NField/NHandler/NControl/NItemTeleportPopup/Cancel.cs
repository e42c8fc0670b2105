/*
 * Releasing the cancel button closes the teleport popup through the item teleport functions. The
 * other pointer events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemTeleportPopup
{
    /// <summary>
    /// 텔레포트팝업에서 취소 버튼
    /// </summary>
    public class Cancel : NBase.NObject.IHandler
    {
        public Cancel()
        {
        }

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
            NFunction.ItemTeleport.ClosePopup();
        }
    }
}
