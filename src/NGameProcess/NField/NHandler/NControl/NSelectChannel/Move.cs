/*
 * Asks the server to move to the channel focused in the open channel popup, or shows a notice when
 * no channel has been selected yet.
 */
namespace NGameProcess.NField.NHandler.NControl.NSelectChannel
{
    using NGameObject.NObject;
    using NGameProcess.NField.NFunction.NUI;
    using Logic.NPerform.NGame.NUser;

    /// <summary>
    /// 채널 이동
    /// </summary>
    public class Move : global::NBase.NObject.IHandler
    {
        // 생성자들 모임

        public Move()
        {
        }

        // 이벤트 핸들러들 모임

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
            Field field = Static.Instance.Field;

            // Reads field.SelectChannel directly, so the popup must be loaded when this handler
            // fires.
            if (!field.SelectChannel.IsSelect)
            {
                SystemMessage.Notify("SelectChannel_NoneSelect");
                return;
            }

            // 서버로 채널변경 요청
            CN_ChannelAway.Send(field.SelectChannel.FocusInfraIndex);
        }
    }
}
