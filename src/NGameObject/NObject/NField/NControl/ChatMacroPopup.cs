/*
 * Gives typed access to the chat macro popup's control and keeps no state of its own.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.ChatMacroPopup]
    /// </summary>
    public class ChatMacroPopup : AObjectControl
    {
        /// <summary>
        /// [생성자]
        /// </summary>
        public ChatMacroPopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.ChatMacroPopup Control
        {
            get
            {
                // Null when the control is missing or of another type.
                return base.GetControl() as NGameObject.NControl.ChatMacroPopup;
            }
        }
    }
}
