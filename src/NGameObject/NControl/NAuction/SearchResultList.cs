using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NAuction
{
  /// <summary>
  /// Search result row holding a name and its button.
  /// </summary>
  public class SearchResultList : UIListItem
  {
    public CUIText Name;
    /// <summary>
    /// 보고있는 경매와 버튼.
    /// </summary>
    public CUIButton SlotButton;
  }
}
