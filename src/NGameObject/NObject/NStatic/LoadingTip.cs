namespace NGameObject.NObject.NStatic {
    using global::System.Collections.Generic;
    /// <summary>
    /// 로딩창에서 출력할 쪽지 데이터
    /// </summary>
    public class LoadingTip
    {
        private List<string> languageList = new List<string>();

        /// <summary>
        /// 지시된 순서/인덱스의 언어 코드를 리턴함.
        /// </summary>
        /// <returns>
        /// 존재하지 않는 코드면 false
        /// </returns>
        public bool TryGetValue(int index, out string code)
        {
            // An index at or past Count yields an empty code and false. A negative index is not
            // checked and throws.
            if (this.languageList.Count <= index)
            {
                code = string.Empty;
                return false;
            }
            code = this.languageList[index];
            return true;
        }
        /// <summary>
        /// Sorting reorders the list in place, so indexes used with TryGetValue change meaning
        /// afterward.
        /// </summary>
        public void Sort(global::System.Comparison<string> comparison)
        {
            this.languageList.Sort(comparison);
        }
        /// <summary>
        /// Insert appends, and duplicates are kept.
        /// </summary>
        public void Insert(string value) { this.languageList.Add(value); }
        public void Clear() { this.languageList.Clear(); }
    }
}
