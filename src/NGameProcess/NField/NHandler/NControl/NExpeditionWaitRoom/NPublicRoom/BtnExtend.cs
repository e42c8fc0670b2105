/*
 * Sends a wait-time extension request through CN_TimeExtend.Send on release, with no arguments and
 * no local check beforehand.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom.NPublicRoom
{
    /// <summary>
    /// 대기시간 연장
    /// </summary>
    public class BtnExtend : NBase.NObject.IHandler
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
            Logic.NPerform.NGame.NExpedition.CN_TimeExtend.Send();
        }
    }
}
