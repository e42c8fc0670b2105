namespace NGameObject.NObject.NStatic
{
    /// <summary>
    /// 게임 오브젝트 테이블 객체 캐싱 정보
    /// </summary>
    public class Table
    {
        /// <summary>
        /// Name-to-object map. It is private, and no member in this file reads or writes it.
        /// </summary>
        private global::System.Collections.Generic.Dictionary<string, UnityEngine.Object> dicObject = new global::System.Collections.Generic.Dictionary<string, UnityEngine.Object>();

        #region 생성자

        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public Table()
        {
        }

        #endregion
    }
}
