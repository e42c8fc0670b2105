namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop.NContext
{
    using Logic.NTable.NFlyweight.NShop;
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
        /// 원본 상점 리스트
        /// </summary>
        /// <remarks>
        /// 구매상점을 사용하기 위해 임시적으로 변경한 구매리스트의 원본을 보관하는 용도로 사용합니다.
        /// </remarks>
        public ShopList.Flyweight OriginalFlyweight { get; set; }
    }
}
