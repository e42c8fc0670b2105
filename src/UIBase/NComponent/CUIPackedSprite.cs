/*
 * Plays one named animation on an EzPackedSprite and reports its progress through an optional
 * callback, using a small state machine stepped in FixedUpdate. PlayAnim only stores the name and
 * callback and sets Start. The next fixed step plays the animation and reports Start, and later
 * steps report Process while the sprite animates. The step that finds the animation stopped
 * reports Finish and returns to Wait.
 */
using UnityEngine;


namespace UIBase.NComponent
{
  public class CUIPackedSprite : IComponent
  {
    public enum EAnimState
    {
      Wait,      // 대기
      Start,     // 시작
      Process,   // 동작중
      Finish,    // 끝
    } 

    public EzPackedSprite Sprite;
    public delegate void CallbackState(EAnimState state);

    private CallbackState callbackState = null;

    public bool IsProgressing
    {
      get
      {
        if (EAnimState.Process == state) { return true; }
        return false;
      }
    }

    private EAnimState state = EAnimState.Wait;

    private string animName;

    private void FixedUpdate()
    {
      if (EAnimState.Wait == state) { return; }

      if (EAnimState.Start == state)
      {
        state = EAnimState.Process;
        Sprite.PlayAnim(animName);
        if (callbackState != null) { callbackState(EAnimState.Start); }

        return;
      }

      if (EAnimState.Process == state)
      {
        if (Sprite.IsAnimating())
        {
          if (callbackState != null) { callbackState(EAnimState.Process); }
          return;
        }
        else
        {
          // Falls through to the Finish block below, so Finish is reported in this same step.
          state = EAnimState.Finish;
        }
      }

      if (EAnimState.Finish == state)
      {
        state = EAnimState.Wait;
        if (callbackState != null) { callbackState(EAnimState.Finish); }
        return;
      }
    }

    public void PlayAnim(string animName, CallbackState callback = null)
    {
      this.animName = animName;
      this.callbackState = callback;
      // Calling again mid-animation replaces the callback at once, so the earlier one gets no
      // Finish.
      state = EAnimState.Start;
    }
  }
}
