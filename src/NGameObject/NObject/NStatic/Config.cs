namespace NGameObject.NObject.NStatic {
    using NBase.NObject;
    /// <summary>
    /// 게임 환경 설정
    /// </summary>
    public class Config
    {
        public Config()
        {
            // New configs start in the Login state.
            this.IsConnect = EConnectState.Login;
        }
        public enum EConnectState
        {
            Login,
            CharacterSelect,
            Logout,
            Disconnect
        }
        /// <summary>
        /// 현재 네트워크 연결 상태
        /// </summary>
        public EConnectState IsConnect { get; set; }
    }
}
