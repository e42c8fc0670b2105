/*
 * Choice list row: shared item display fields plus a check button.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NBoxInfoPopup
{
  public class ChoiceListItem : UIListItem
  {
    public ListItemCommon							Common;
    public CUIButton									BtnCheck;
  }
}
