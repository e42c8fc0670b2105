/*
 * Plays a cross-fading full-screen flipbook. Play loads every asset's texture asynchronously, and
 * when the last load succeeds the first frame appears on Texture. On each later frame step, Update
 * moves the outgoing image to TextureFadeOut and the new one to Texture, then tweens their alpha
 * so one fades out while the other fades in. Both widgets are sized to the screen extent read from
 * the main interface's corner anchors, rechecked on Play and on every frame change. Loading, pass
 * counting, failure handling and Stop work on the state shared by the load callbacks, Update and
 * Stop.
 */
using UIBase.NComponent;
using UnityEngine;
using System.Collections.Generic;

using NGameObject.NControl;

using NBase.NObject;
using NBase.NObject.NFlyweight;
using Texture = NBase.NObject.Resource.Texture;

namespace UIBase.NComponent
{
    public class CUIScreenEffect2 : MonoBehaviour
    {
        /// <summary>
        /// Fade durations in seconds; Play overwrites both, and a value of 0 or less swaps the
        /// image without a tween.
        /// </summary>
        public float fadeInTime = 0f;
        public float fadeOutTime = 0f;
        public UITexture Texture;
        /// <summary>
        /// Receives the previous frame so it can fade out while Texture fades in.
        /// </summary>
        public UITexture TextureFadeOut;

        private float frameTimeLength;

        private Dictionary<Texture, Texture> loadingTree = new Dictionary<Texture, Texture>();
        private List<Texture> textureList = new List<Texture>();
        private Queue<Texture> textureQueue = new Queue<Texture>();

        /// <summary>
        /// Reset to (1, 1) on each Play and replaced by the anchor-derived size once
        /// UpdateTextureSize finds the main interface.
        /// </summary>
        private Vector2 size;

        // LoopCount設定為0時がLoop
        private int loopCount = 0;
        
        /// <summary>
        /// Set by a load failure; Update stops the effect once no load is pending.
        /// </summary>
        private bool failure = false;

        /// <summary>
        /// Real time at which the current frame became due, advanced in whole frame steps.
        /// </summary>
        private float lastFrameTime;

        public void Play(Asset assetFlyweight, float timeLength, float fadeInTime, float fadeOutTime, int loopCount = 1)
        {
            var assetList = new List<Asset>();
            assetList.Add(assetFlyweight);

            Play(assetList, timeLength, fadeInTime, fadeOutTime, loopCount);
        }

        public void Play(List<Asset> assetFlyweightList, float timeLength, float fadeInTime, float fadeOutTime, int loopCount = 1)
        {
            // Counts below 1 are raised to 1, so at least one pass is played.
            if ( loopCount < 1 )
            {
                loopCount = 1;
                Debug.Log( "LoopCount is must over then 0" );
            }

            Stop();

            // Splits the time evenly: 3 seconds over 6 assets gives 0.5-second frames.
            this.frameTimeLength = timeLength / assetFlyweightList.Count;
            // Vector3.one converts to a Vector2 of (1, 1); the real size comes from
            // UpdateTextureSize at the end of Play.
            this.size = Vector3.one;
            this.loopCount = loopCount;
            this.fadeInTime = fadeInTime;
            this.fadeOutTime = fadeOutTime;
            this.failure = false;

            foreach (var asset in assetFlyweightList)
            {
                Texture texture = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(
                    asset,
                    null,
                    new Texture.OnLoadSuccess( loadSuccess ),
                    new Texture.OnLoadFailure( loadFailure ),
                    1000u
                    );

                loadingTree.Add(texture, texture);
                textureList.Add(texture);
            }

            // Sizing runs before any load completes, so loadSuccess can apply the measured size to
            // both widgets.
            UpdateTextureSize();
        }

        /// <summary>
        /// Unloads pending and loaded handles and empties both widgets, so a half-faded previous
        /// frame does not stay visible.
        /// </summary>
        public void Stop()
        {
            foreach ( KeyValuePair<Texture, Texture> texturePair in loadingTree )
            {
                NBase.NProcess.NPerform.Resource.Unload( texturePair.Value );
            }

            foreach ( Texture texture in textureList )
            {
                NBase.NProcess.NPerform.Resource.Unload( texture );
            }

            loadingTree.Clear();
            textureList.Clear();
            textureQueue.Clear();

            Texture.mainTexture = null;
            TextureFadeOut.mainTexture = null;
        }
            
        /// <summary>
        /// Only the success that empties loadingTree starts playback; the decrement counts that
        /// first pass against loopCount.
        /// </summary>
        private void loadSuccess( Texture resource )
        {
            loadingTree.Remove( resource );

            if ( loadingTree.Count > 0 )
            {
                return;
            }

            if (0 < loopCount)
            {
                loopCount--;
            }
                
            foreach ( var texture in textureList )
            {
                textureQueue.Enqueue( texture );
            }

            Texture texture1 = textureQueue.Dequeue();

            lastFrameTime = Time.realtimeSinceStartup;
            Texture.mainTexture = texture1.Value;
            Texture.SetDimensions( (int) size.x, (int) size.y );
            // The fade-out widget starts empty, so the first frame appears without a previous
            // image behind it.
            TextureFadeOut.mainTexture = null;
            TextureFadeOut.SetDimensions( (int) size.x, (int) size.y );
        }

        private void loadFailure( Texture resource, string error )
        {
            loadingTree.Remove( resource );
            failure = true;
        }

        #region Unity Method

        private void Update()
        {
            if ( loadingTree.Count > 0 )
            {
                return;
            }

            if ( failure )
            {
                Stop();
                // Stop leaves the flag set, so it is cleared here to avoid stopping again on the
                // next Update.
                failure = false;
                return;
            }

            if ( null == Texture.mainTexture )
            {
                return;
            }

            Texture nextTexture = null;

            float deltaTime = Time.realtimeSinceStartup - lastFrameTime;
                
            // Several steps can elapse in one Update. The loop dequeues once per step and keeps
            // only the last image, so a slow frame skips images instead of delaying the sequence.
            while ( deltaTime > frameTimeLength )
            {
                if ( textureQueue.Count == 0 )
                {
                    if (0 <= loopCount)
                    {
                        // With loopCount 3, loadSuccess leaves 2, two refills bring it to 0, and
                        // the next empty queue clears both widgets and unloads the textures.
                        if (loopCount == 0)
                        {
                            Texture.mainTexture = null;
                            TextureFadeOut.mainTexture = null;

                            foreach (var texture in textureList)
                            {
                                NBase.NProcess.NPerform.Resource.Unload(texture);
                            }

                            textureList.Clear();
                            return;
                        }

                        loopCount--;
                    }

                    foreach ( var texture in textureList )
                    {
                        textureQueue.Enqueue( texture );
                    }
                }
                    
                nextTexture = textureQueue.Dequeue();
                       
                lastFrameTime += frameTimeLength;
                deltaTime = Time.realtimeSinceStartup - lastFrameTime;

                // With a frame length of 0 or less, adding it never moves lastFrameTime forward,
                // so this break limits the loop to one frame per Update.
                if ( 0f >= frameTimeLength )
                {
                    break;
                }
            }

            if ( null == nextTexture )
            {
                return;
            }

            // The image being replaced moves to the fade-out widget before the new one is set;
            // when frames were skipped, only the image that was on screen fades out.
            TextureFadeOut.mainTexture = Texture.mainTexture;
            Texture.mainTexture = nextTexture.Value;

            if ( 0f < fadeInTime )
            {
                // Texture goes from 0 to 1 over fadeInTime while TextureFadeOut goes from 1 to 0
                // over fadeOutTime; the two durations are independent.
                FadeTweenAlpha( Texture.gameObject, fadeInTime, 0f, 1f );
            }

            if ( 0f < fadeOutTime )
            {
                FadeTweenAlpha( TextureFadeOut.gameObject, fadeOutTime, 1f, 0f );
            }

            // Rechecked on each frame change, so a change in screen extent during playback resizes
            // both widgets.
            UpdateTextureSize();
        }

        #endregion

        public void DeleteAllTexture()
        {
            Stop();
        }

        /// <summary>
        /// Begin sets the duration and target; from is then overwritten so every fade starts at
        /// alphaFrom, whatever alpha the previous tween left on the widget.
        /// </summary>
        private void FadeTweenAlpha( GameObject go, float time, float alphaFrom, float alphaTo )
        {
            var tweenAlpha = TweenAlpha.Begin( go, time, alphaTo );

            tweenAlpha.from = alphaFrom;
            tweenAlpha.to = alphaTo;
        }

        /// <summary>
        /// Treats the anchors' local positions as half extents: a left-bottom x of -640 and a
        /// right-top y of 360 give 1280 x 720. Returns without change when the main interface or
        /// either anchor is missing.
        /// </summary>
        private void UpdateTextureSize()
        {
            MainInterface mainInterface = NGameObject.NObject.Static.Instance.Field.MainInterface.Control;

            if ( null == mainInterface )
            {
                return;
            }

            if ( null != mainInterface && null != mainInterface.LeftBottomAnchor && null != mainInterface.RightTopAnchor )
            {
                Vector2 checkSize = new Vector2(
                    Mathf.Abs( mainInterface.LeftBottomAnchor.transform.localPosition.x * 2f ),
                    Mathf.Abs( mainInterface.RightTopAnchor.transform.localPosition.y * 2f )
                );

                // Resizes only when the measured size differs, so frame changes on an unchanged
                // screen do not call SetDimensions.
                if ( !checkSize.Equals( size ) )
                {
                    size = checkSize;

                    if ( null != Texture )
                    {
                        Texture.SetDimensions( (int) size.x, (int) size.y );
                    }

                    if ( null != TextureFadeOut )
                    {
                        TextureFadeOut.SetDimensions( (int) size.x, (int) size.y );
                    }
                }
            }
        }
    }

}
