/*
 * Declares a confirmation popup with description text and cancel and confirm buttons, plus a list
 * row showing an item icon, name and count.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NBoxInfoPopup
{
  public class ConfirmListItem : UIListItem
  {
    public CUIItemIcon											Icon;
    public CUIText			                TextName;
    public CUIText                      TextCount;
  }

  public class ConfirmPopup : MonoBehaviour
  {
    public CUIText												TextDescription;
    public CUIButton			          BtnCancel;
    public CUIButton                  BtnConfirm;
  }
}
