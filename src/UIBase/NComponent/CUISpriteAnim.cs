/*
 * Flips a UISprite through the SpriteName list at a fixed interval, timed by deltaTime accumulated
 * in LateUpdate after StartDelay. The frame shown is computed from total elapsed time rather than
 * counted per update, so a long frame skips images instead of slowing the sequence. Play, Stop and
 * Hide set the play and hide flags. Initialize resets the timer and hides the sprite when hide is
 * set, and the sprite stays hidden until the delay passes. Without Repeat the sequence ends after
 * one pass, and IsFinished and AnimationPlayTime use the same total length.
 */
namespace UIBase.NComponent
{
    using UnityEngine;

    public class CUISpriteAnim : IComponent
    {
        public UISprite Sprite;
        public string[] SpriteName;
        public float intervalTime = 0.1f;
        public bool isMakePixelPerfect;
        public float StartDelay;
        public bool Repeat = true;
        public bool PlayOnStart = true;
        /// <summary>
        /// Keeps the last image on screen after a non-repeating pass instead of calling Disable.
        /// </summary>
        public bool Stay;

        private int spriteIndex = 0;

        private float accumTime = 0F;
        /// <summary>
        /// -1 ensures the first frame after a reset is always assigned.
        /// </summary>
        private int lastSpriteIndex = -1;
        private bool play;
        /// <summary>
        /// Starts true, so Start's Initialize hides the sprite until the start delay has passed.
        /// </summary>
        private bool hide = true;

        public bool IsFinished
        {
            get
            {
                if (Repeat)
                {
                    return false;
                }

                if (SpriteName.Length == 0)
                {
                    return true;
                }

                // Mirrors the end test in LateUpdate: a delay of 0.5, 4 sprites and an interval of
                // 0.1 finish at 0.9 seconds of accumulated time.
                if ((StartDelay + (SpriteName.Length * intervalTime)) <= accumTime)
                {
                    return true;
                }

                return false;
            }
        }

        public void Initialize()
        {
            accumTime = 0f;
            lastSpriteIndex = -1;

            if (hide)
            {
                Sprite.gameObject.SetActive(false);
            }
        }

        public void Play()
        {
            // hide is cleared before Initialize, so a sprite that is already shown is not hidden
            // again.
            this.play = true;
            this.hide = false;
            this.Initialize();
        }

        public void Stop(bool hide = true)
        {
            this.play = false;
            // Stop(false) leaves the current image visible; the default hides the sprite.
            this.hide = hide;
            this.Initialize();
        }

        public void Hide(bool hide)
        {
            this.hide = hide;
            Sprite.gameObject.SetActive(! hide);
        }

        public bool IsPlaying()
        {
            // A hidden sprite, for example during the start delay, counts as not playing even when
            // play is set.
            if (!Sprite.gameObject.activeInHierarchy)
            {
                return false;
            }

            return this.play;
        }

        private void Start()
        {
            this.Initialize();
            // Initialize runs while hide still has its initial true value, so the sprite starts
            // hidden whatever PlayOnStart is.
            this.play = this.PlayOnStart;
        }

        private void LateUpdate()
        {
            if (!play)
            {
                return;
            }

            accumTime += Time.deltaTime;

            // Time keeps accumulating during the delay, and realAccumTime below measures from the
            // moment the delay ends.
            if ( StartDelay > accumTime)
            {
                return;
            }

            if (SpriteName.Length == 0)
            {
                return;
            }

            if (!Sprite.gameObject.activeInHierarchy)
            {
                Sprite.gameObject.SetActive(true);
            }

            float realAccumTime = ( accumTime - StartDelay );

            if ( ! Repeat && realAccumTime >= intervalTime * SpriteName.Length)
            {
                if (!Stay)
                {
                    Disable();
                }
                return;
            }
            // With interval 0.1, 4 sprites, delay 0.5 and 0.83 accumulated, the real time is 0.33,
            // giving step 3 and index 3; at 0.93 with Repeat, step 4 wraps to index 0.
            var spriteIndex = ((int)(realAccumTime / intervalTime)) % SpriteName.Length;

            // The same index on consecutive updates is not reassigned, so MakePixelPerfect runs
            // only on actual frame changes.
            if (spriteIndex == lastSpriteIndex)
            {
                return;
            }

            lastSpriteIndex = spriteIndex;
            Sprite.spriteName = SpriteName[spriteIndex];

            if (isMakePixelPerfect)
            {
                Sprite.MakePixelPerfect();
            }
        }

        public float AnimationPlayTime()
        {
            return StartDelay + (SpriteName.Length * intervalTime);
        }
    }
}
