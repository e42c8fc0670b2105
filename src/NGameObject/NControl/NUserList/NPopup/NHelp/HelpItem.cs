using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NUserList.NPopup.NHelp
{
    /// <summary>
    /// 도움말 목록에 부착되는 항목입니다.
    /// </summary>
    public class HelpItem : UIListItem
    {
        /// <summary>
        /// Its label height sets the row spacing and the collider height.
        /// </summary>
        public CUIText TextDesc;
    }
}
