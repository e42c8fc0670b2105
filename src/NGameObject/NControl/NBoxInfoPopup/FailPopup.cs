/*
 * Holds the description text and confirm button of a failure popup.
 */
using UnityEngine;

using UIBase.NComponent;

namespace NGameObject.NControl.NBoxInfoPopup
{
  public class FailPopup : MonoBehaviour
  {
    public CUIText												TextDescription;
    public CUIButton			          BtnConfirm;
  }
}
