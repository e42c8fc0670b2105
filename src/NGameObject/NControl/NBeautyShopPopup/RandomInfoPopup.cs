/*
 * Holds the random info popup's buy button reference.
 */
using UnityEngine;
using UIBase.NComponent;
using NGameProcess.NField.NHandler;

namespace NGameObject.NControl.NBeautyShopPopup
{
  public class RandomInfoPopup : MonoBehaviour
  {
    public CUIButton BuyButton;
  }
}
