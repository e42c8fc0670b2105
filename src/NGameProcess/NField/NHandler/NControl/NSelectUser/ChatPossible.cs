/*
 * Reverses ChatBlock: removes the given character number from the player's chat block list and
 * shows the block button again in place of the unblock button.
 */
namespace NGameProcess.NField.NHandler.NControl.NSelectUser
{
    using NGameObject;
    using NGameObject.NObject;

    /// <summary>
    /// 채팅 블럭 해제
    /// </summary>
    public class ChatPossible : global::NBase.NObject.IHandler
    {
        /// <summary>
        /// Character number to unblock, set once by the constructor.
        /// </summary>
        private ulong CharNo;

        /// <summary>
        /// 생성자들 모임
        /// </summary>
        public ChatPossible(ulong charNo)
        {
            CharNo = charNo;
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
            // With a null list the press does nothing, leaving both buttons as they were.
            if (null != Logic.Static.Entity.User.Property.Player.ChatBlockList)
            {
                Logic.Static.Entity.User.Property.Player.ChatBlockList.Remove(CharNo);
                Field field = Static.Instance.Field;
                field.SelectUser.Control.Info.BtnChatBlock.SetActive(true);
                field.SelectUser.Control.Info.BtnChatPossible.SetActive(false);
            }
         }
    }
}
