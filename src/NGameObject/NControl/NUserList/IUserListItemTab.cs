using UnityEngine;

namespace NGameObject.NControl.NUserList
{
    /// <summary>
    /// UserList/Tab에 붙는 스크립트가 갖는 인터페이스입니다.
    /// </summary>
    public abstract class IUserListItemTab : MonoBehaviour
    {
        /// <summary>
        /// ListItme_Tab에 연결된 UserListItem이 상태를 변경할 때 호출합니다.
        /// </summary>
        /// <param name="selected">UserListItem이 선택되었는지.</param>
        public abstract void Selected(bool selected);
    }
}
