using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NAuctionSellInfoPopup
{
  /// <summary>
  /// Digit, delete, max, min, confirm and cancel buttons for entering a number.
  /// </summary>
  public class NumberKeyPad : MonoBehaviour
  {
    public CUIButton Number1;
    public CUIButton Number2;
    public CUIButton Number3;
    public CUIButton Number4;
    public CUIButton Number5;
    public CUIButton Number6;
    public CUIButton Number7;
    public CUIButton Number8;
    public CUIButton Number9;
    public CUIButton Number0;
    public CUIButton Del;
    public CUIButton Max;
    public CUIButton Min;
    public CUIButton ConfirmButton;
    public CUIButton CancelButton;

    /// <summary>
    /// The cancel button is registered in Awake, after Unity assigns serialized fields, so CancelButton
    /// holds the scene button.
    /// </summary>
    public NumberKeyPad()
    {
    }

    private void Awake()
    {
      StackBackButton.Push(this.CancelButton);
    }
  }
}
