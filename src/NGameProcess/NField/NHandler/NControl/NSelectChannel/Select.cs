/*
 * Passes the channel list entry carried by UIBase's shared Temp object to
 * SelectChannel.SelectChannelSlot when the press is released.
 */
namespace NGameProcess.NField.NHandler.NControl.NSelectChannel
{
    using NGameObject.NControl.NSelectChannel;
    using NGameProcess.NField.NFunction;
    using UnityEngine;

    /// <summary>
    /// 채널목록 중하나가 선택되었다.
    /// </summary>
    public class Select : global::NBase.NObject.IHandler
    {
        // 생성자들 모임

        public Select()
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
            // Unity's GetComponent yields null if Temp has no ChannelListItem, and that null is
            // passed on as is.
            ChannelListItem Slot = UIBase.NComponent.Static.Instance.Temp.GetComponent<ChannelListItem>();
            SelectChannel.SelectChannelSlot(Slot);
        }
    }
}
