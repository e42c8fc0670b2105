namespace NGameObject.NObject.NField
{
    public class Combat
    {
        /// <summary>
        /// 전투력을 설정하거나 반환합니다.
        /// </summary>
        public int Value { get; set; }
    }
}
