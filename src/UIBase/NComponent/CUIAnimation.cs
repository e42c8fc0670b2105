/*
 * Wraps a legacy Animation to play a clip forward or backward, or to hold it at a chosen time.
 * Each method stops the animation, then writes speed and time on the clip's AnimationState before
 * playing, so playback restarts from those values.
 */
using UnityEngine;

namespace UIBase.NComponent
{
  public class CUIAnimation : IComponent
  {
    public Animation Anim;
    public CUIAnimation() : base() { }

    void Awake()
    {
      UIDebuger.NullBreak(Anim, this.gameObject + " | Anim" + ReferenceCollection.Debug.NULL_OBJECT);
    }

    public void Play(bool isReverse = false)
    {
      string clipName = Anim.clip.name;
      float speed = 1f;
      float time = 0f;

      if (isReverse)
      {
        speed = -1f;
        // Reversing an idle animation starts at the clip length, so speed -1 runs it back toward
        // 0. If it is already playing, time stays 0.
        if (!Anim.isPlaying) time = Anim[Anim.clip.name].length;
      }

      Anim.Stop();
      Anim[clipName].speed = speed;
      Anim[clipName].time = time;
      Anim.Play();
    }

    public void Play(string clipName, bool isReverse = false)
    {
      // An unknown clip name returns without stopping or changing the animation.
      if (null == Anim[clipName]) return;

      float speed = 1f;
      float time = 0f;

      if (isReverse)
      {
        speed = -1f;
        if (!Anim.isPlaying) time = Anim[clipName].length;
      }

      Anim.Stop();
      Anim[clipName].speed = speed;
      Anim[clipName].time = time;
      Anim.Play(clipName);
    }

    public void Reset()
    {
      string clipName = Anim.clip.name;

      Anim.Stop();
      // Speed 0 followed by Play holds the clip still at the time written; SetFrame uses this to
      // show a single frame.
      Anim[clipName].speed = 0;
      Anim[clipName].time = 0;
      Anim.Play();
    }

    public void SetFrame(float time)
    {
      string clipName = Anim.clip.name;

      Anim.Stop();
      Anim[clipName].speed = 0;
      Anim[clipName].time = time;
      Anim.Play();
    }
  }
}
