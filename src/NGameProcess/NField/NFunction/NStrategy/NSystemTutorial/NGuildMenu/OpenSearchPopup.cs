/*
 * Presses the search button of the guild menu's search group for the tutorial. It reaches the menu
 * through the active subject's Context, which the guild-menu StartFake fills before it sets
 * field.GuildMenu to null.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGuildMenu
{
    using NGameObject.NControl;
    using NGameObject.NObject;

    /// <summary>
    /// 길드메뉴의 길드탐색 팝업을 여는 전략
    /// </summary>
    public class OpenSearchPopup : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "GuildMenu_OpenSearchPopup"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            var field = Static.Instance.Field;
            var context = field.SystemTutorial.ActiveSubject.Context as Context;
            // The context is null when the active subject holds some other context type or none,
            // so this only runs after the guild-menu StartFake.
            if(null == context || null == context.GuildMenu) { return; }

            GuildMenu control = context.GuildMenu.Control;
            // The button is pressed only while the search group is active in the hierarchy.
            if(false == control.SearchGroup.gameObject.activeInHierarchy) { return; }

            if(null != control.SearchGroup.SearchButton.Handler)
            {
                control.SearchGroup.SearchButton.Handler.OnUp();
            }
        }
    }
}
