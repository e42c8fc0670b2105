/*
 * Cancels leaving the wait room by hiding ExitObject, the object BtnExit shows, reaching the
 * control through the field singleton; press, long-press and hover do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NExit
{
    /// <summary>
    /// 대기실 나가기 취소
    /// </summary>
    public class BtnCancel : NBase.NObject.IHandler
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
            NGameObject.NControl.ExpeditionWaitRoom controlObject = NGameObject.NObject.Static.Instance.Field.ExpeditionWaitRoom.Control;
            controlObject.ExitObject.SetActive(false);
        }
    }
}
