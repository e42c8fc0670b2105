namespace NGameObject.NObject
{
    /// <summary>
    /// 시스템 관리 객체
    /// </summary>
    public class System
    {
        /// <summary>
        /// 개발자 모드
        /// </summary>
        NSystem.Develop develop = new NSystem.Develop();
        /// <summary>
        /// 네트워크
        /// </summary>
        NSystem.Network network = new NSystem.Network();

        /// <summary>
        /// 개발관련
        /// </summary>
        public NSystem.Develop Develop
        {
            get
            {
                return this.develop;
            }
        }
        /// <summary>
        /// 네트워크
        /// </summary>
        public NSystem.Network Network
        {
            get
            {
                return this.network;
            }
        }
    }
}
