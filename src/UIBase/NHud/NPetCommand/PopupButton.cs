/*
 * Pops a button in and out by tweening its scale to 1 or to 0 with TweenScale, using BounceIn both
 * ways. The show flag makes a repeated Show or Hide do nothing until the other is called. It
 * starts false, so a Hide before any Show is ignored.
 */
using System;

namespace UIBase.NHud.NPetCommand
{
  public class PopupButton : UnityEngine.MonoBehaviour
  {
    public UIBase.NComponent.CUIButton Button;
    public TweenScale TweenScale;

    private Boolean show;

    public void Show(float delay, float duration)
    {
      if (this.show == true) {
        return;
      }

      this.show = true;

      this.TweenScale.method = UITweener.Method.BounceIn;
      this.TweenScale.delay = delay;
      TweenScale.Begin(this.gameObject, duration, new UnityEngine.Vector3(1f, 1f, 1f));
    }

    public void Hide(float delay, float duration)
    {
      if (show == false) {
        return;
      }

      this.show = false;

      this.TweenScale.method = UITweener.Method.BounceIn;
      this.TweenScale.delay = delay;
      TweenScale.Begin(this.gameObject, duration, new UnityEngine.Vector3(0f, 0f, 0f));
    }
  }

}
