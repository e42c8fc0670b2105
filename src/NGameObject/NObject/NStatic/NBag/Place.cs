using System.Collections;
using System.Collections.Generic;

namespace NGameObject.NObject.NStatic.NBag
{
    /// <summary>
    /// 캐릭터에게 지급되는 개인 가방[통합 가방 + 카테고리 가방]
    /// </summary>
    public class Place : IEnumerable, IEnumerable<KeyValuePair<string, Package>>
    {
        #region 멤버 변수
        /// <summary>
        /// 각각의 가방 리스트 String
        /// </summary>
        private Dictionary<string, Package> dicPackage;
        /// <summary>
        /// 통합 가방 리스트
        /// </summary>
        private Package totalPackage;
        #endregion

        #region 생성자
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public Place()
        {
            this.dicPackage = new Dictionary<string, Package>();
            this.totalPackage = new Package();
        }
        #endregion

        #region 인터페이스 IEnumerable의 구현
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Enumerates only the per-code packages. TotalPackage is not included.
            return (IEnumerator)dicPackage.GetEnumerator();
        }
        #endregion

        #region 프로퍼티
        /// <summary>
        /// 통합 가방 리스트
        /// </summary>
        public Package TotalPackage
        {
            get
            {
                return this.totalPackage;
            }
        }
        #endregion

        #region 메소드
        /// <summary>
        /// Dictionary에서 키에 해당하는 가방을 반환하며, 없을 경우 새로 만들어 추가합니다.
        /// </summary>
        /// <param name="tableCode">TableCode</param>
        /// <returns>가방</returns>
        public Package Search(string tableCode)
        {
            Package package;
            // Looking up an unknown table code always creates and stores an empty Package, so this
            // method never returns null.
            bool find = this.dicPackage.TryGetValue(tableCode, out package);

            if (!find)
            {
                package = new Package();
                this.dicPackage.Add(tableCode, package);
            }

            return package;
        }

        /// <summary>
        /// 가방 목록의 열거자를 반환합니다.
        /// </summary>
        /// <returns>열거자</returns>
        public IEnumerator<KeyValuePair<string, Package>> GetEnumerator()
        {
            // Same enumeration as the non-generic version: one pair per table code, in dictionary
            // order.
            return (IEnumerator<KeyValuePair<string, Package>>)this.dicPackage.GetEnumerator();
        }
        #endregion
    }
}
