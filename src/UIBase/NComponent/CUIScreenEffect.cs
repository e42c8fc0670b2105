/*
 * Plays a full-screen flipbook of textures. Play starts an asynchronous load for every asset, and
 * only the load that completes the set calls loadSuccess to fill the frame queue and show the
 * first frame at the requested size. Update then advances one frame per frameTimeLength of real
 * time and refills the queue from textureList at the end of each pass. When the pass count runs
 * out, the textures are released. The load callbacks, Update and Stop share loadingTree,
 * textureList and textureQueue, and a load failure makes Update call Stop once nothing is pending.
 */
using UIBase.NComponent;
using UnityEngine;
using System.Collections.Generic;

using NBase.NObject;
using NBase.NObject.NFlyweight;
using Texture = NBase.NObject.Resource.Texture;

namespace UIBase.NComponent
{
    public class CUIScreenEffect : MonoBehaviour
    {
        public UITexture Texture;

        private float frameTimeLength;

        /// <summary>
        /// Holds the handles still loading, each keyed by itself; the map becoming empty is the
        /// signal that the whole set has arrived.
        /// </summary>
        private Dictionary<Texture, Texture> loadingTree = new Dictionary<Texture, Texture>();
        /// <summary>
        /// Holds all handles in play order; each pass re-enqueues this list, and this list is what
        /// gets unloaded.
        /// </summary>
        private List<Texture> textureList = new List<Texture>();
        private Queue<Texture> textureQueue = new Queue<Texture>();

        private Vector2 size;

        // LoopCount设置为0时为Loop
        private int loopCount = 0;
        
        /// <summary>
        /// Set by a load failure and consumed by Update, which stops the effect once no load is
        /// pending.
        /// </summary>
        private bool failure = false;

        /// <summary>
        /// Real time at which the frame now on screen became due; Update advances it in whole frame
        /// steps rather than resetting it to the current time.
        /// </summary>
        private float lastFrameTime;

        public void Play(Asset assetFlyweight, float timeLength, Vector2 size, int loopCount = 1)
        {
            var assetList = new List<Asset>();
            assetList.Add(assetFlyweight);

            Play(assetList, timeLength, size, loopCount);
        }

        public void Play(List<Asset> assetFlyweightList, float timeLength, Vector2 size, int loopCount = 1)
        {
            // Counts below 1 are raised to 1, so loopCount is at least 1 whenever playback starts.
            if ( loopCount < 1 )
            {
                loopCount = 1;
                Debug.Log( "LoopCount is must over then 0" );
            }

            // Runs first so that handles from an earlier play are unloaded before the new loads
            // begin.
            Stop();

            // The time is split evenly: 2 seconds over 4 assets gives 0.5 seconds per frame.
            this.frameTimeLength = timeLength / assetFlyweightList.Count;
            this.size = size;
            this.loopCount = loopCount;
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

                // Each handle goes into both collections: loadingTree tracks completion, and
                // textureList fixes the play order to the order of the asset list.
                loadingTree.Add(texture, texture);
                textureList.Add(texture);
            }
        }

        /// <summary>
        /// Unloads pending and loaded handles alike and blanks the widget; Update then has nothing
        /// to animate, because it returns on a null mainTexture.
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
        }
            
        /// <summary>
        /// Called once per successful load, but only the call that empties loadingTree starts
        /// playback. The decrement counts the first pass, so with loopCount 1 the count is already
        /// 0 when that pass ends, and Update releases the textures instead of repeating.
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

            // The first frame is shown at once and its timer starts now, so the queue holds the
            // remaining frames of this pass.
            Texture texture1 = textureQueue.Dequeue();

            lastFrameTime = Time.realtimeSinceStartup;
            Texture.mainTexture = texture1.Value;
            Texture.SetDimensions( (int) size.x, (int) size.y );
        }

        /// <summary>
        /// Only marks the failure; cleanup waits for Update so it happens after every outstanding
        /// load has reported.
        /// </summary>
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
                // Stop does not touch this flag, so it is cleared here to keep the next Update
                // from stopping again.
                failure = false;
                return;
            }

            // Nothing is on screen before loading ends, after Stop, or after the final pass, so
            // there is nothing to advance.
            if ( null == Texture.mainTexture )
            {
                return;
            }

            Texture nextTexture = null;

            float deltaTime = Time.realtimeSinceStartup - lastFrameTime;
                
            // Catches up on every frame step that has elapsed. With 0.1-second frames and 0.35
            // seconds since lastFrameTime, it dequeues three times, shows only the last, and moves
            // lastFrameTime 0.3 later so the 0.05 remainder carries over.
            while ( deltaTime > frameTimeLength )
            {
                if ( textureQueue.Count == 0 )
                {
                    // With loopCount 2, loadSuccess makes it 1, the first empty queue decrements
                    // it to 0 and refills, and the second empty queue releases everything, giving
                    // two passes in total.
                    if (0 <= loopCount)
                    {
                        if (loopCount == 0)
                        {
                            Texture.mainTexture = null;

                            foreach (var texture in textureList)
                            {
                                NBase.NProcess.NPerform.Resource.Unload(texture);
                            }

                            // Once cleared, mainTexture is null, so later Updates return early
                            // until Play is called again.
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
            }

            if ( null == nextTexture )
            {
                return;
            }

            Texture.mainTexture = nextTexture.Value;
        }
            
        #endregion

        public void DeleteAllTexture()
        {
            Stop();
        }
    }
}
