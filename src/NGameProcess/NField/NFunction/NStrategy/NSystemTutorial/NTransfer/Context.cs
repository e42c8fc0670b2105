namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NTransfer
{
    using Logic.NTable.NFlyweight.NWorld;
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
        /// 월드 플라이웨이트
        /// </summary>
        public World.BinaryFlyweight WorldFlyweight { get; set; }
    }
}
