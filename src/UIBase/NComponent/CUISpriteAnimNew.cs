/*
 * Plays a list of named frames on a UISprite, each frame with its own display time. Initialize
 * must be called first: it hides the sprite, shows the first frame's name and resets the timers.
 * Until it runs, Update does nothing because currentFrame is null. Update waits out StartDelay,
 * reveals the sprite, then advances one frame once the current frame's time has elapsed, wrapping
 * with Repeat or otherwise finishing and calling finishCallback.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UIBase.NComponent
{
    public class CUISpriteAnimNew : IComponent
    {
        /// <summary>
        /// Serializable so the frames can be edited as a list in the inspector.
        /// </summary>
        [System.Serializable]
        public class Frame
        {
            public string name;
            /// <summary>
            /// Seconds the frame stays; the switch happens on the first Update after this is
            /// reached.
            /// </summary>
            public float time;
        }

        public UISprite Sprite;
        public bool Repeat;
        public bool isMakePixelPerfect;
        public float StartDelay;
        public List<Frame> listFrame = new List<Frame>();

        private Frame currentFrame;

        private int frameIndex;
        private float elapsedTime;
        private float startdelayElapsedTime;

        private bool isFinished;

        public bool IsFinished
        {
            get { return isFinished; }
        }

        public delegate void FinishCallback();

        public FinishCallback finishCallback;

        public void Initialize()
        {
            Sprite.gameObject.SetActive(false);
            isFinished = false;
            frameIndex = 0;
            // Indexes the first entry, so the list needs at least one frame when Initialize is
            // called.
            currentFrame = listFrame[frameIndex];
            Sprite.spriteName = currentFrame.name;
            if (isMakePixelPerfect)
            {
                Sprite.MakePixelPerfect();
            }
            startdelayElapsedTime = 0;
            elapsedTime = 0;
        }

        private void Update()
        {
            if (IsFinished)
            {
                return;
            }
            // Null until Initialize has run, so an uninitialized component stays idle.
            if (currentFrame == null)
            {
                return;
            }

            if (this.listFrame.Count == 0)
            {
                this.isFinished = true;
                return;
            }

            if (this.startdelayElapsedTime < this.StartDelay)
            {
                // The update that crosses StartDelay also returns, so the sprite appears one
                // update later.
                this.startdelayElapsedTime += Time.deltaTime;
                return;
            }

            if (!this.Sprite.gameObject.activeInHierarchy)
            {
                this.Sprite.gameObject.SetActive(true);
            }

            // Elapsed time is reset to 0 rather than reduced by the frame time, so leftover time
            // is dropped. With a 0.1-second frame and 0.03-second updates, elapsed goes 0.03,
            // 0.06, 0.09, 0.12, and the frame changes on the 5th update.
            if (this.elapsedTime < this.currentFrame.time)
            {
                this.elapsedTime += Time.deltaTime;
                return;
            }

            this.elapsedTime = 0;
            this.frameIndex++;

            if (this.frameIndex >= this.listFrame.Count)
            {
                if (Repeat)
                {
                    this.frameIndex = 0;
                }
                else
                {
                    // Set before the callback so the callback sees IsFinished as true; the last
                    // frame stays on screen.
                    this.isFinished = true;
                    if (finishCallback != null)
                    {
                        finishCallback();
                    }
                    return;
                }
            }

            this.currentFrame = this.listFrame[this.frameIndex];
            this.Sprite.spriteName = this.currentFrame.name;
            if (isMakePixelPerfect)
            {
                this.Sprite.MakePixelPerfect();
            }
        }
    }
}
