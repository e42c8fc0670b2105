/*
 * Holds the single confirm button of a success popup.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NBoxInfoPopup
{
  public class SuccessPopup : MonoBehaviour
  {
    public CUIButton												BtnConfirm;
  }
}
