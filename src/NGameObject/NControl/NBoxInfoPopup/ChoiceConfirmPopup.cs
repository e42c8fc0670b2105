/*
 * Holds the cancel and confirm buttons and the item list of a choice confirmation popup.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NBoxInfoPopup
{
  public class ChoiceConfirmPopup : MonoBehaviour
  {
    public CUIButton			          BtnCancel;
    public CUIButton							BtnConfirm;
    public CUIListNew						  ItemList; // ChoiceListItem
  }
}
