namespace NGameProcess.NField.NFunction.NUserList
{
    /// <summary>
    /// A user list tab: fills its rows on switch and removes a user by character number.
    /// </summary>
    public abstract class ITab
    {
        /// <summary>
        /// 탭 교체 시 사용
        /// </summary>
        public abstract void ChangeTab();

        /// <summary>
        /// 유저리스트에서 특성 유저 삭제
        /// </summary>
        public abstract void Remove(ulong charNo);
    }
}
