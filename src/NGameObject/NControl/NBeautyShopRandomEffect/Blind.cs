/*
 * Moves two sliders together: SetRatio passes the same ratio to both the left and the right
 * slider.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NBeautyShopRandomEffect
{
  public class Blind : MonoBehaviour
  {
    public CUISlider Left;
    public CUISlider Right;

    public void SetRatio(float ratio)
    {
      this.Left.SetValue(ratio);
      this.Right.SetValue(ratio);
    }
  }
}
