/*
 * Closes the search group of the guild search popup during the system tutorial by invoking the
 * handler of that group's close button. It does nothing when the popup, its control or the button
 * handler is missing.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGuildMenu
{
    using NGameObject.NControl;
    using NGameObject.NObject;

    /// <summary>
    /// 길드메뉴의 길드탐색 팝업을 닫는 전략
    /// </summary>
    public class CloseSearchPopup : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "GuildMenu_CloseSearchPopup"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            var field = Static.Instance.Field;
            // Both the popup holder and its loaded control must exist, because the buttons are
            // reached through the control.
            if(null == field.GuildSearchPopup || null == field.GuildSearchPopup.Control) { return; }

            GuildSearchPopup control = field.GuildSearchPopup.Control;
            if(null != control.SearchGroup.CloseButton.Handler)
            {
                // Calling OnUp runs the same handler the close button is wired to.
                control.SearchGroup.CloseButton.Handler.OnUp();
            }
        }
    }
}
