namespace NGameProcess.NField.NHandler.NControl.NSelectUser
{
    /// <summary>
    /// 펫 정보보기
    /// </summary>
    public class PetInfo : global::NBase.NObject.IHandler
    {
        // 생성자들 모임

        public PetInfo()
        {
        }

        // 이벤트 핸들러들 모임
        
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        /// <summary>
        /// Does nothing on release.
        /// </summary>
        public void OnUp()
        {
        }
    }
}
