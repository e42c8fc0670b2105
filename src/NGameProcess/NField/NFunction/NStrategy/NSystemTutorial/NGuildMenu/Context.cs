namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGuildMenu
{
    /// <summary>
    /// 혼란방지 타입 포함
    /// </summary>
    using IContext = NGameObject.NObject.NField.SystemTutorial.Subject.IContext;

    /// <summary>
    /// Strategy컨텐츠 형식을 정의하는 컨텐츠 클래스
    /// </summary>
    public class Context : IContext
    {
        /// <summary>
        /// 길드메뉴 객체
        /// </summary>
        public NGameObject.NObject.NField.NControl.GuildMenu GuildMenu { get; set; }
    }
}
