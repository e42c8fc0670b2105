/*
 * On release, sends the expedition start request through QA_Start.Send with no arguments, with no
 * local check or UI change before it.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionWaitRoom
{
    /// <summary>
    /// 원정 시작
    /// </summary>
    public class BtnStart : NBase.NObject.IHandler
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
            Logic.NPerform.NGame.NExpedition.QA_Start.Send();
        }
    }
}
