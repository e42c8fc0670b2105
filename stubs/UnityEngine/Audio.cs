// Stands in for the Unity engine: AudioClip and AudioSource (they keep their settings and play no sound).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public sealed class AudioSource : Behaviour
    {
        private float m_PlayStart = float.NegativeInfinity;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                if (clip == null || float.IsNegativeInfinity(m_PlayStart))
                {
                    return false;
                }
                return loop || Time.time < m_PlayStart + clip.length;
            }
        }

        public void Play()
        {
            m_PlayStart = Time.time;
        }

        public void PlayDelayed(float delay)
        {
            m_PlayStart = Time.time + delay;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // A one-shot plays beside the source's own clip and leaves its state alone; there is no sound to make.
        }

        public void Stop()
        {
            m_PlayStart = float.NegativeInfinity;
        }

        public void Pause()
        {
            m_PlayStart = float.NegativeInfinity;
        }
    }
}
