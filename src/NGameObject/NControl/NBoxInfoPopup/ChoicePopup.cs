/*
 * Holds the description text, the close and use buttons and the choice item list of a choice
 * popup.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NBoxInfoPopup
{
  public class ChoicePopup : MonoBehaviour
  {
    public CUIText												TextDescription;
    public CUIButton			          BtnClose;
    public CUIButton                  BtnUse;
    public CUIListNew						      ItemList; // ChoiceListItem
  }
}
