/*
 * Adds the character number given at construction to the player's chat block list and swaps the
 * user popup's block button for its unblock button.
 */
namespace NGameProcess.NField.NHandler.NControl.NSelectUser
{
    using NGameObject;
    using NGameObject.NObject;

    /// <summary>
    /// 채팅 블럭
    /// </summary>
    public class ChatBlock : global::NBase.NObject.IHandler
    {
        /// <summary>
        /// Character number of the user to block, fixed when the handler is created.
        /// </summary>
        private ulong CharNo;

        public ChatBlock(ulong charNo)
        {
            CharNo = charNo;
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
            // When the list is null nothing happens: the number is not stored and the buttons keep
            // their state.
            if (null != Logic.Static.Entity.User.Property.Player.ChatBlockList)
            {
                Logic.Static.Entity.User.Property.Player.ChatBlockList.Add(CharNo);
                Field field = Static.Instance.Field;
                field.SelectUser.Control.Info.BtnChatBlock.SetActive(false);
                field.SelectUser.Control.Info.BtnChatPossible.SetActive(true); 
            }
        }
    }
}
