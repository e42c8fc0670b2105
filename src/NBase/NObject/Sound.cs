/*
 * Plays a sequence of asynchronously loaded audio clips on a reusable game object, optionally
 * looping, and manages a scene-level set of such players. Create takes a Sound from
 * SimplePool<Sound>, and Init either builds a new game object with a Component and AudioSource or
 * takes a released pair from Factory. Play starts every load, the last load callback starts the
 * first step, and the Component's Update advances through the steps frame by frame. Release only
 * marks a Sound dead; its Component then stops it, deactivates and pools the game object pair, and
 * Dispose returns the Sound to SimplePool. Scene owns the BGM and UI players and a queue of
 * concurrent players it releases once they stop or grow too many.
 */
using NBase.NObject.NFlyweight;
using NBase.NProcess;
using System.Collections.Generic;
using UnityEngine;

namespace NBase.NObject
{

    public class Sound : ALogicObject
    {
        /// <summary>
        /// Singleton store of released game-object and Component pairs, so Init can reuse one
        /// instead of creating a new game object.
        /// </summary>
        private class Factory
        {
            private Factory()
            {             
                this.Pool = new Queue<Pair>();
            }


            private static Factory instance = new Factory();
            public static Factory Instance { get { return instance; } }

            public Queue<Pair> Pool { get; private set; }


            public struct Pair
            {
                public ALogicObjectComponent2<Sound> Componenet { get; set; }
                public GameObject GameObject { get; set; }
            }
        }

        /// <summary>
        /// One step of a sequence: with userLength the step lasts length seconds whatever the clip
        /// does, without it the step ends when the AudioSource stops playing; a null asset makes a
        /// silent step.
        /// </summary>
        public struct Continue
        {
            public Asset assetFlyweight;
            public bool userLength;
            public float length;

            public Continue(Asset assetFlyweight, float length)
            {
                this.assetFlyweight = assetFlyweight;
                this.userLength = true;
                this.length = length;
            }
            public Continue(Asset assetFlyweight)
            {
                this.assetFlyweight = assetFlyweight;
                this.userLength = false;
                this.length = 0.0f;
            }
        }

        /// <summary>
        /// A step as held by a playing Sound, with the handle from the asynchronous audio load in
        /// place of the asset.
        /// </summary>
        private struct Reserve
        {
            public Resource.AudioAsset Resource { get; set; }
            public bool UserLength { get; set; }
            public float Length { get; set; }
        }

        
        
        private class Component : ALogicObjectComponent2<Sound>
        {
            /// <summary>
            /// Stops playback and unbinds the Sound, so later calls on this Component find no
            /// LogicObject.
            /// </summary>
            public override void OnDestroy()
            {
                if (this.LogicObject == null)
                {
                    return;
                }

                this.LogicObject.Stop();
                this.LogicObject = null;
            }

            public override void Update()
            {
                if ( this.LogicObject == null )
                {
                    return;
                }

                // A released Sound is recycled here: its game object is deactivated and pooled
                // with this Component, the Sound is disposed, and this Component drops its
                // LogicObject until a later Init rebinds it.
                if ( this.LogicObject.alive == false )
                {
                    this.LogicObject.Stop();
                    this.LogicObject.GameObject.SetActive(false);

                    Factory.Pair pair = new Factory.Pair(){
                        GameObject = this.LogicObject.GameObject,
                        Componenet = this };

                    Factory.Instance.Pool.Enqueue(pair);
                    this.LogicObject.Dispose();
                    this.LogicObject = null;
                    return;
                }

                // The owner is a Unity object, so it also compares equal to null once destroyed;
                // the player then stops and destroys its own game object.
                if ( this.LogicObject.owner == null )
                {
                    if ( this.LogicObject.audioSource != null )
                    {
                        this.LogicObject.audioSource.loop = false;
                    }
                    this.LogicObject.Stop();
                    if (this.LogicObject.GameObject != null)
                    {
                        GameObject.Destroy(this.LogicObject.GameObject);
                    }
                    return;
                }

                // Nothing plays until every load has reported back.
                if ( this.LogicObject.loadingCount > 0 )
                {
                    return;
                }

                if ( this.LogicObject.current.HasValue == false )
                {
                    return;
                }

                // Timed steps end by the clock: with startTime 10.0 and Length 1.5 the step holds
                // until Time.time reaches 11.5. Other steps end when the AudioSource is no longer
                // playing, which for a silent step is the next frame.
                if ( this.LogicObject.current.Value.UserLength == true )
                {
                    if ( this.LogicObject.startTime + this.LogicObject.current.Value.Length > Time.time )
                    {
                        return;    
                    }
                }
                else
                {
                    if ( this.LogicObject.audioSource.isPlaying == true )
                    {
                        return;    
                    }
                }

                // With loop set, an exhausted queue is refilled from reserveList so the whole
                // sequence starts again.
                if ( this.LogicObject.reserveQueue.Count == 0 && this.LogicObject.loop == true )
                {
                    foreach ( Reserve reserve in this.LogicObject.reserveList )
                    {
                        this.LogicObject.reserveQueue.Enqueue(reserve);
                    }
                }

                if ( this.LogicObject.reserveQueue.Count > 0 )
                {
                    this.LogicObject.current = this.LogicObject.reserveQueue.Dequeue();
                    // A step with no resource stops the source, so it stays silent for its
                    // duration.
                    if ( this.LogicObject.current.Value.Resource != null )
                    {
                        this.LogicObject.audioSource.clip = this.LogicObject.current.Value.Resource.Value;
                        this.LogicObject.audioSource.Play();
                    }
                    else
                    {
                        this.LogicObject.audioSource.Stop();
                    }

                    this.LogicObject.startTime = Time.time;
                }
                else
                {
                    // No steps remain and no loop: Stop unloads the resources and empties
                    // reserveList, so IsStop becomes true.
                    this.LogicObject.Stop();
                }
            }
        }

        private ALogicObjectComponent2<Sound> component;
        private AudioSource audioSource;
        /// <summary>
        /// Load priority passed to AsyncLoadAudioAsset; Init overwrites it with the value given to
        /// Create, 1000 by default.
        /// </summary>
        private uint priority = 1000;

        /// <summary>
        /// Every step of the current sequence in order, kept for looping and for unloading in Stop.
        /// </summary>
        private List<Reserve> reserveList = new List<Reserve>();
        /// <summary>
        /// Steps not yet played in this pass through the sequence.
        /// </summary>
        private Queue<Reserve> reserveQueue = new Queue<Reserve>();
        
        private GameObject owner;   // 딜레이 기다리는 동안 비활성화 되면 문제 발생해서 아예 받아서 씀

        /// <summary>
        /// False once Release is called; the Component recycles the player on its next Update.
        /// </summary>
        private bool alive;

        private bool Managed;
        private bool loop;
        /// <summary>
        /// Loads still outstanding; playback starts when this reaches zero.
        /// </summary>
        private int loadingCount;
        /// <summary>
        /// The step now playing, or null when idle.
        /// </summary>
        private Reserve? current;
        /// <summary>
        /// Time.time when current began, read for timed steps.
        /// </summary>
        private float startTime;
        
        public class Scene : ALogicObject
        {
            private class Component : ALogicObjectComponent2<Scene>
            {
                public override void Update()
                {
                    if ( this.LogicObject == null )
                    {
                        return;
                    }

                    while (this.LogicObject.concurentQueue.Count > 0)
                    {
                        // Stopped players at the front are released, and while 20 or more are
                        // queued the front is released even if still playing: with 25 queued and
                        // all playing, six are released and 19 remain. Release only marks a player
                        // dead, and its own Component recycles it.
                        if (this.LogicObject.concurentQueue.Peek().IsStop == false && this.LogicObject.concurentQueue.Count < 20 )
                        {
                           break;           
                        }

                        Sound sound = this.LogicObject.concurentQueue.Dequeue();
                        Sound.Release(sound);
                    }
                }
            }

            private Asset bgmAsset;
            private Sound bgm;
            private Sound ui;
            private Sound uiEffect;

            private Queue<Sound> concurentQueue = new Queue<Sound>();

            public Scene()
            {
                // Attaches to a game object named UIMain if one exists, otherwise to a new
                // MainScene object.
                GameObject rootGameObject = GameObject.Find("UIMain");
                if (null == rootGameObject)
                {
                    rootGameObject = new GameObject("MainScene");
                }
                
                ALogicObjectComponent2<Scene>.Combine<Component>(rootGameObject, this);
            }


            /// <summary>
            /// Both start at 0.5; bgmVolume is applied when the BGM player is made, and Init gives
            /// every new Sound the effect volume.
            /// </summary>
            private float bgmVolume = 0.5f;
            private float effectVolume = 0.5f;


            public float EffectVolume
            {
                get { return effectVolume; }
            }

            public int ConcurentQueueCount
            {
                get { return this.concurentQueue.Count; }
            }

            public bool IsStopBGM()
            {
                if ( this.bgm == null )
                {
                    return true;
                }

                return this.bgm.IsStop;
            }

            public void PlayBGM(Asset assetFlyweight)
            {

                if ( this.bgm == null )
                {
                    this.bgm = Sound.Create(GameObject, "BGM");
                    this.bgm.Volume = bgmVolume;
                    this.bgm.Managed = true;
                }

                // Asking for the asset already set returns without restarting it; a null asset
                // stops the BGM and is remembered, so a later null request also returns here.
                if ( this.bgmAsset == assetFlyweight )
                {
                    return;
                }

                this.bgmAsset = assetFlyweight;
                if( null != assetFlyweight )
                {
                    this.bgm.Play(assetFlyweight, true);
                }
                else
                {
                    this.bgm.Stop();
                }
            }

            public void PlayUI(Asset assetFlyweight)
            {
                // The UI player is created once with load priority 100 and reused; each Play stops
                // whatever it was playing first.
                if ( this.ui == null )
                {
                    this.ui = Sound.Create(GameObject, "UI", 100);
                    this.ui.Managed = true;
                }
                this.ui.Play(assetFlyweight, false); 
            }
            public void PlayUIEffect(Asset assetFlyweight)
            {
                if ( this.uiEffect == null )
                {
                    this.uiEffect = Sound.Create(GameObject, "UIEffect", 100);
                    this.uiEffect.Managed = true;
                }
                this.uiEffect.Play(assetFlyweight, false); 
            }
            public void PlayUIEffect(List<Continue> soundList)
            {
                // Priority 200 applies only if this call creates the shared UI effect player; an
                // existing one keeps the priority it was made with.
                if ( this.uiEffect == null )
                {
                    this.uiEffect = Sound.Create(GameObject, "UIEffect", 200);
                    this.uiEffect.Managed = true;
                }
                this.uiEffect.Play(soundList, false); 
            }

            public void StopUIEffect()
            {
                if ( this.uiEffect == null )
                {
                    return;
                }
                this.uiEffect.Stop();
            }

            /// <summary>
            /// Each call makes a new player and queues it, so Scene's Update releases it once it
            /// has stopped.
            /// </summary>
            public Sound PlayConcurrent(Asset assetFlyweight, string name, uint priority = 1000)
            {
                Sound sound = Sound.Create(this.GameObject, name, priority);
                this.concurentQueue.Enqueue(sound);
                sound.Play(assetFlyweight, false); 
                return sound;
            }
            public Sound PlayConcurrent(Asset assetFlyweight, float volume, string name, uint priority = 1000)
            {
                Sound sound = Sound.Create(this.GameObject, name, priority);
                // Overrides the effect volume Init set; a later SetEffectVolume overwrites it
                // again.
                sound.Volume = volume;
                this.concurentQueue.Enqueue(sound);
                sound.Play(assetFlyweight, false); 
                return sound;
            }
            public void PlayConcurrent(List<Continue> soundList, string name, uint priority)
            {
                Sound sound = Sound.Create(this.GameObject, name, priority);
                this.concurentQueue.Enqueue(sound);
                sound.Play(soundList, false);
            }
            public void PlayConcurrent(List<Continue> soundList, float volume, string name, uint priority)
            {
                Sound sound = Sound.Create(this.GameObject, name, priority);
                sound.Volume = volume;
                this.concurentQueue.Enqueue(sound);
                sound.Play(soundList, false);
            }

            public void SetBGMVolume(float volume)
            {
                this.bgmVolume = volume;
                if ( this.bgm != null )
                {
                    this.bgm.Volume = volume;
                }
            }
            /// <summary>
            /// Effect volume reaches the UI, UI effect and every queued concurrent player, while
            /// new players pick it up in Init.
            /// </summary>
            public void SetEffectVolume(float volume)
            {
                this.effectVolume = volume;
                if ( this.ui != null )
                {
                    this.ui.Volume = volume;
                }
                if ( this.uiEffect != null )
                {
                    this.uiEffect.Volume = volume;
                }
                
                foreach ( Sound sound in this.concurentQueue)
                {
                    sound.Volume = volume;
                }
            }
        }

        public static Sound Create(GameObject owner, string name, uint priority = 1000)
        {
            Sound sound = SimplePool<Sound>.Capture();    
            sound.Init(owner, name, priority);
            return sound;
        }

        public static void Release(Sound sound)
        {
            // Only marks the Sound; the teardown itself is done later by its Component.
            sound.alive = false;
        }

        /// <summary>
        /// Called by the Component during recycling; afterwards the Sound is back in SimplePool and
        /// may be captured again.
        /// </summary>
        public void Dispose()
        {
            this.owner = null;
            this.component = null;
            this.audioSource = null;
            this.reserveList.Clear();
            this.reserveQueue.Clear();
            SimplePool<Sound>.Release(this);
        }



        public void Init(GameObject owner, string name, uint priority = 1000)
        {
            this.owner = owner;
            this.alive = true;
            this.priority = priority;

            // With more than 30 concurrent players the Sound gets no game object, so Play and Stop
            // return at once and IsStop reports true.
            if ( Static.Instance.SceneSound.ConcurentQueueCount > 30 )
            {
                this.GameObject = null;
                return; 
            }

            // No pooled pair: a new Component and AudioSource are created under the scene sound's
            // game object with the given name.
            if ( Factory.Instance.Pool.Count == 0 )
            {
                this.component = ALogicObjectComponent2<Sound>.Combine<Component>(
                    Static.Instance.SceneSound.GameObject, this, name);
                this.audioSource = this.GameObject.AddComponent<AudioSource>();
            }
            else
            {
                Factory.Pair pair = Factory.Instance.Pool.Dequeue();
                this.GameObject = pair.GameObject;
                this.component = pair.Componenet;
                this.alive = true;

                this.GameObject.SetActive(true);

                this.audioSource = ComponentGetter<AudioSource>.Get(this.GameObject);

                // Rebinding the recycled Component makes its Update drive this Sound.
                this.component.LogicObject = this;
            }

            this.Volume = Static.Instance.SceneSound.EffectVolume;
        }
        
        public float Volume
        {
            set
            {
                // Ignored when there is no AudioSource, as for a Sound refused in Init.
                if ( null == this.audioSource )
                {
                    return;
                }
                this.audioSource.volume = value;
            }
        }
        
        public bool IsStop
        {
            get
            {
                // A Sound counts as playing while loading, while any steps are held, or while a
                // step is current.
                if (null == this.GameObject)
                {
                    return true;
                }

                if (this.loadingCount > 0)
                {
                    return false;
                }
                if (this.reserveList.Count > 0)
                {
                    return false;
                }
                if (this.current.HasValue == true)
                {
                    return false;
                }
                return true;
            }
        }

        public float StartTime
        {
            get { return this.startTime; }
        }

        public void Play(List<Continue> continueList, bool loop)
        {
            if ( null == this.GameObject )
            {
                return;
            }

            // Stop first unloads the previous sequence's resources.
            this.Stop();

            this.loop = loop;
            // Example: three steps with one null asset leave loadingCount at 2, and the second
            // load callback starts playback.
            this.loadingCount = continueList.Count;

            foreach ( Continue c in continueList )
            {
                Reserve reserve = new Reserve();
                reserve.UserLength = c.userLength;
                reserve.Length = c.length;

                if ( c.assetFlyweight == null )
                {
                    reserve.Resource = null;
                    this.loadingCount -= 1;
                } 
                else
                {
                    // The handle comes back at once, before loading ends; OnLoadFail later finds
                    // the step by this handle.
                    reserve.Resource = NProcess.NPerform.Resource.AsyncLoadAudioAsset(
                         c.assetFlyweight, reserve, this.OnLoadSuccess, this.OnLoadFail, this.priority);
                }

                this.reserveList.Add(reserve);
            }
        }

        public void Play(Asset assetFlyweight, bool loop)
        {
            if (null == this.GameObject)
            {
                return;
            }

            this.Stop();

            this.loop = loop;
            this.loadingCount = 1;

            Reserve reserve = new Reserve();
            reserve.UserLength = false;
            reserve.Length = 0.0f;
            reserve.Resource = NProcess.NPerform.Resource.AsyncLoadAudioAsset(
                    assetFlyweight, reserve, this.OnLoadSuccess, this.OnLoadFail, this.priority);

            this.reserveList.Add(reserve);
        }
        
        public void Stop()
        {
            if ( null == this.GameObject )
            {
                return;
            }

            // A Sound with no steps has nothing to stop or unload.
            if ( this.reserveList.Count == 0 )
            {
                return;
            }

            if ( this.current.HasValue == true )
            {
                if ( this.current.Value.Resource != null )
                {
                    this.audioSource.Stop();
                    this.audioSource.clip = null;
                    this.audioSource.loop = false;
                }

                this.current = null;
            }

            foreach ( Reserve reserve in this.reserveList )
            {
                if ( reserve.Resource != null )
                {
                    // Every step's resource is unloaded, including ones already played.
                    NProcess.NPerform.Resource.Unload(reserve.Resource);
                }
            }

            this.loop = false;
            this.reserveList.Clear();
            this.reserveQueue.Clear();
        }

        private void OnLoadSuccess(Resource.AudioAsset resource)
        {
            this.loadingCount -= 1;

            // Only the last load to finish starts playback.
            if (this.loadingCount > 0)
            {
                return;
            }
                
            StartReserved();
        }

        /// <summary>
        /// Queues the loaded steps and plays the first one.
        /// </summary>
        private void StartReserved()
        {
            foreach ( Reserve reserve in this.reserveList )
            {
                this.reserveQueue.Enqueue(reserve);
            }
            // reserveList must not be empty here, since Dequeue on an empty Queue throws
            // InvalidOperationException.
            this.current = this.reserveQueue.Dequeue();
            if ( this.current.Value.Resource != null )
            {
                this.audioSource.clip = this.current.Value.Resource.Value;
                this.audioSource.Play();
            }
            this.startTime = UnityEngine.Time.time;
        }

        private void OnLoadFail(Resource.AudioAsset resource, string error)
        {
            UnityEngine.Debug.Log("Sound LoadFail : " + resource.Name + "/" + error);

            // A failed load still counts down, and its step is dropped from the sequence.
            this.loadingCount -= 1;
            
            Reserve? reserve = null;
            
            // The failed step is found by its resource handle; Remove then takes out the first
            // equal Reserve value.
            foreach ( Reserve r in this.reserveList )
            {
                if ( r.Resource == resource )
                {
                    reserve = r;
                    break;
                }
            }

            if ( reserve.HasValue == true )
            {
                this.reserveList.Remove(reserve.Value);
            }           

            // Playback starts once the last load reports back, if any step survived; when every
            // load failed nothing plays.
            if ( this.loadingCount == 0 && this.reserveList.Count > 0 )
            {
                StartReserved();
            }
        }
    }
}
