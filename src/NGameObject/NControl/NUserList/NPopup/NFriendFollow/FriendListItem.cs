/*
 * Row in the follow list showing a character's job icon, name, channel and position, with a follow
 * button and the SelectUserData that identifies the character.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using NGameProcess.NField.NFunction;
using UnityEngine;

namespace NGameObject.NControl.NUserList.NPopup.NFriendFollow
{
    /// <summary>
    /// 따라가기 목록에 부착되는 항목입니다.
    /// </summary>
    public class FriendListItem : UIListItem
    {
        #region CacheBind
        public CUISprite JopSprite;
        
        public CUIText TextName;

        public CUIText TextChannel;

        public CUIText TextPosition;

        public CUIButton BtnFollow;
        #endregion

        /// <summary>
        /// Created with the row, so FriendFollow can set CharNo, Handle and CharName on it
        /// directly.
        /// </summary>
        public SelectUserData SelectUserData = new SelectUserData();
    }
}
