using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;
using NGameObject.NControl.NServerJoin2.NGroupListItem;

namespace NGameObject.NControl.NServerJoin2
{
    /// <summary>
    /// 그룹 리스트 아이템.
    /// </summary>
    public class GroupListItem : UIListItem
    {
        #region 멤버 필드 - Unity Bind
        /// <summary>
        /// 큰 사이즈 항목.
        /// </summary>
        public ChildItem BigSizeItem;

        /// <summary>
        /// 왼쪽 항목.
        /// </summary>
        public ChildItem LeftItem;

        /// <summary>
        /// 오른쪽 항목.
        /// </summary>
        public ChildItem RightItem;
        #endregion
    }
}
