/*
 * Plays a background track by path through the sound module. It starts in Start when there is no
 * delay, or from LateUpdate once accumulated frame time reaches StartDelay. Destroying the
 * component stops the BGM.
 */
using NBase.NObject;
using UnityEngine;

namespace UIBase.NComponent
{
  public class CUIBackgroundMusic : IComponent
  {
    public bool StartPlaying = true;
    public bool Loop = true;
    public string Path;
    public float StartDelay;

    bool playing;
    float accum;

    bool firstPlay = true;

    public CUIBackgroundMusic() : base() { }

    void Start()
    {
      if (StartPlaying == true &&
        StartDelay == 0)
        Play();
    }

    void OnDestroy()
    {
      Sound.SoundModule.Instance.StopBGM();
    }

    void LateUpdate()
    {
      if (firstPlay == false) return;
      if (StartPlaying == false) return;

      accum += Time.deltaTime;

      // With StartDelay 2, Play runs on the first frame where summed deltaTime reaches 2. After
      // that, firstPlay stays false and stops the counting.
      if (StartDelay > accum) return;
      Play();
    }

    public void Play()
    {
      firstPlay = false;
      // The playing flag keeps repeated calls from restarting the track.
      if (playing == true) return;

      playing = true;
      NBase.NObject.Static.Instance.SceneSound.PlayBGM(null);
      Sound.SoundModule.Instance.PlayBuildInBGM(Path, Loop);
    }

    public void Stop()
    {
      Sound.SoundModule.Instance.StopBGM();
    }
  }
}
