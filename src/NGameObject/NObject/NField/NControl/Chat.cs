/*
 * Keeps a chat text value and exposes the chat control with its concrete type.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.Chat]
    /// </summary>
    public class Chat : AObjectControl
    {
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public string ChatValue = string.Empty;

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.Chat Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.Chat;
            }
        }
    }
}
