/*
 * Builds and tracks the pieces of one effect instance. Context is taken from SimplePool with the
 * effect's table row, start tick, position, direction, layer and optional agent; AddVisual or
 * AddVisualUI then creates a pooled Visual per visual element, and BuildSound attaches the
 * effect's sound to a Visual. Each Visual points back to its Context: Visual.Release calls
 * Context.TryRelease, which drops it from the list and releases the Context once the list is
 * empty. Visual carries pooled AnimData and SoundData holders that it hands back to their pools on
 * release.
 */
namespace NGameObject.NObject.NField.NEffect.NCommon
{
    using global::System.Linq;
    using UnityEngine;
    public class Context
    {
        /// <summary>
        /// Taken from the list pool in Init and set to null in Release, so VisualCount, the Add
        /// methods and TryRelease need an initialised Context.
        /// </summary>
        private global::System.Collections.Generic.List<Visual>     visualList        { get; set; }
        /// <summary>
        /// Stacking counters: each forward visual gets the next negative zOrder and each backward
        /// visual the next positive one; both reset to 0 in Release.
        /// </summary>
        private int forwardOrder;
        private int backwardOrder;
        /// <summary>
        /// Not set by Init; only cleared to 0 in Release.
        /// </summary>
        public uint SourceHandle { get; set; }
        public ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight Flyweight       { get; private set; }
        public ulong Tick                                                        { get; private set; }
        public Vector3 Position                                                     { get; private set; }
        public bool Direction                                                       { get; set; }
        public Agent Agent                                                           { get; private set; }
        public int Layer                                                            { get; private set; }
        public int VisualCount
        {
            get
            {
                return this.visualList.Count;
            }
        }
        public int Height
        {
            get;
            set;
        }

        public bool LockDirection
        {
            get;
            set;
        }

        public bool GuestPlayer
        {
            get;
            private set;
        }

        public bool HitEffect
        {
            get;
            set;
        }

        public bool Vertical 
        {
            get;
            set;
        }

        public bool FixedFromPosition
        {
            get;
            set;
        }

        /// <summary>
        /// Height and LockDirection are reset here; HitEffect, Vertical, FixedFromPosition and
        /// SourceHandle keep the values Release left.
        /// </summary>
        public void Init(ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight flyweight, ulong tick, Vector3 position, bool direction, int layer, Agent agent)
        {
            this.Flyweight = flyweight;
            this.Tick      = tick;
            this.Position  = position;
            this.Direction = direction;
            this.Layer     = layer;
            this.Agent  = agent;
            this.Height = 0;
            this.LockDirection = false;
            this.visualList  = NBase.NObject.SimplePool<global::System.Collections.Generic.List<Visual>>.Capture();
            this.GuestPlayer = false;
            // The agent must exist, be a user-type logic agent and differ from
            // Static.Instance.Field.PC; effects without an agent are never guest effects.
            if (this.Agent != null && this.Agent.LogicAgent.Type == Logic.NFeature.NAgent.Type.User)
            {
                if (this.Agent != Static.Instance.Field.PC)
                {
                    this.GuestPlayer = true;
                }
            }
        }
        /// <summary>
        /// 添加3d特效的组件效果
        /// </summary> 
        public void AddVisual(ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, ulong tick, Vector3 localPosition)
        {
            // With two forward elements and then one backward element added, they get zOrder -1,
            // -2 and 1.
            int zOrder = 0;

            if (!flyweight.layerBackward)
            {
                this.forwardOrder++;
                zOrder = -this.forwardOrder;
            }
            else
            {
                this.backwardOrder++;
                zOrder = this.backwardOrder;
            }

            // Visuals default to the ownerless field root; only elements with eType 0 on an effect
            // that has an agent are parented to that agent's EffectRoot.
            GameObject parentObject = Static.Instance.Field.OwnerlessRoot;
            if (this.Agent != null && flyweight.eType == 0)
            {
                parentObject = this.Agent.EffectRoot;
            }

            // The element starts DelayTick after the given tick: tick 100 with DelayTick 20 gives
            // 120.
            ulong visualTick = tick;
            visualTick += flyweight.DelayTick;
            this.visualList.Add(Visual.Capture(this, flyweight, visualTick, localPosition, parentObject, zOrder));
        }

        /// <summary>
        /// 添加UI的组件效果
        /// </summary> 
        public void AddVisualUI(GameObject rootObject, ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, ulong tick, Vector3 localPosition)
        {
            // Shares the forward and backward counters with AddVisual, so 3D and UI visuals of one
            // effect are numbered in one sequence.
            int zOrder = 0;

            if (!flyweight.layerBackward)
            {
                this.forwardOrder++;
                zOrder = -this.forwardOrder;
            }
            else
            {
                this.backwardOrder++;
                zOrder = this.backwardOrder;
            }
            // The caller's root replaces the ownerless field root as the default parent; eType 0
            // elements still go under the agent's EffectRoot when there is an agent.
            GameObject parentObject = rootObject;
            if (this.Agent != null && flyweight.eType == 0)
            {
                parentObject = this.Agent.EffectRoot;
            }

            ulong visualTick = tick;
            visualTick += flyweight.DelayTick;
            this.visualList.Add(Visual.Capture(this, flyweight, visualTick, localPosition, parentObject, zOrder));
        }

        /// <summary>
        /// Attaches the effect's sound asset to the first Visual in the list, creating a sound-only
        /// Visual under the ownerless field root when the list is empty; does nothing when the
        /// table row has no sound asset. Calling it after the Add methods puts the sound on an
        /// element visual instead of a separate one.
        /// </summary>
        public void BuildSound()
        {
            if (this.Flyweight.SoundAsset == null) return;
            Visual visual = null;

            if (visualList.Count == 0)
            {
                GameObject parentObject = Static.Instance.Field.OwnerlessRoot;
                // With no element visuals the sound needs its own carrier, which is also added to
                // the list so it counts toward the Context's lifetime.
                visual = Visual.Capture(this, this.Tick, parentObject);
                visualList.Add(visual);
            }
            else
            {
                visual = this.visualList.ElementAt(0);
            }

            float volume = NBase.NObject.Static.Instance.SceneSound.EffectVolume;

            // Guest players' effect sounds are scaled by a config percentage: EffectVolume 0.8
            // with GuestPlayerEffectVolume 50 gives 0.4.
            if (this.Agent != null && this.Agent.LogicAgent.Type == Logic.NFeature.NAgent.Type.User)
            {
                if (this.Agent != Static.Instance.Field.PC)
                {
                    float ratio = Logic.NConfig.Static.NLogic.Battle.GuestPlayerEffectVolume / 100.0f;
                    volume *= ratio;
                }
            }

            visual.Sound           = NBase.NObject.SimplePool<Visual.SoundData>.Capture();
            visual.Sound.Init(this.Flyweight.SoundAsset, volume);
        }

        /// <summary>
        /// A public GetEnumerator lets foreach run directly over a Context, and the List struct
        /// enumerator avoids a heap allocation per loop.
        /// </summary>
        public global::System.Collections.Generic.List<Visual>.Enumerator GetEnumerator()
        {
            return visualList.GetEnumerator();
        }
        public static Context Capture(ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight flyweight, ulong tick, Vector3 position, bool direction, int layer, Agent agent)
        {
            Context result = NBase.NObject.SimplePool<Context>.Capture();
            result.Init(flyweight, tick, position, direction, layer, agent);
            return result;
        }
        public static void Release(Context context)
        {
            if (context != null)
            {
                context.Release();
            }
        }
        /// <summary>
        /// Returns the Context and its list to their pools; clearing the list does not release the
        /// Visuals it held.
        /// </summary>
        public void Release()
        {
            this.Flyweight           = null;
            this.visualList.Clear(); NBase.NObject.SimplePool<global::System.Collections.Generic.List<Visual>>.Release(this.visualList); this.visualList = null;
            this.HitEffect = false;
            this.Vertical  = false;
            this.FixedFromPosition = false;
            this.SourceHandle = 0u;
            this.Tick            = 0ul;
            this.Agent           = null;
            this.Layer           = 0;
            this.LockDirection   = false;
            this.GuestPlayer     = false;
            this.HitEffect       = false;
            this.forwardOrder    = 0;
            this.backwardOrder   = 0;
            NBase.NObject.SimplePool<Context>.Release(this);
        }

        /// <summary>
        /// Called from Visual.Release: drops the visual and releases this Context once no visuals
        /// remain, so the last visual released takes the Context with it.
        /// </summary>
        public void TryRelease(Visual visual)
        {
            if (this.visualList.Contains(visual))
            {
                this.visualList.Remove(visual);
            }
            if (this.visualList.Count > 0) return;
            this.Release();
        }
    }

    /// <summary>
    /// One visual element, or sound-only carrier, of an effect, pooled and tied to its Context.
    /// </summary>
    public class Visual
    {
        public delegate void OnLoadSuccess(Visual visual);
        /// <summary>
        /// Abstract load-completion listener; OnLoadSuccessListener holds one, separately from the
        /// LoadSuccess delegate.
        /// </summary>
        public abstract class IListener
        {
            public abstract void OnLoadSuccess(Visual visual);
            public abstract void Dispose();
        }
        public Visual.IListener OnLoadSuccessListener;
        /// <summary>
        /// Pooled sound record: asset and volume come from Init, with Resource cleared to null.
        /// </summary>
        public class SoundData
        {
            public NBase.NObject.NFlyweight.Asset AssetFlyweight;
            public float Volume { get; set; }
            public NBase.NObject.Sound Resource { get; set; }
            public void Init(NBase.NObject.NFlyweight.Asset asset, float volume)
            {
                this.AssetFlyweight = asset;
                this.Volume = volume;
                this.Resource = null;
            }
            public static SoundData Capture(NBase.NObject.NFlyweight.Asset asset, float volume)
            {
                SoundData result = NBase.NObject.SimplePool<SoundData>.Capture();
                result.Init(asset, volume);
                return result;
            }
            /// <summary>
            /// Static and null-safe, so Visual.Release can pass a Visual whose Sound was never set.
            /// </summary>
            public static void Release(SoundData soundData)
            {
                if (soundData == null) return;
                soundData.AssetFlyweight = null;
                soundData.Resource       = null;
                soundData.Volume         = 0f;
                NBase.NObject.SimplePool<SoundData>.Release(soundData);
            }
        }
        /// <summary>
        /// Pooled animation state; Init sets only the logic object and clears Pending, leaving the
        /// other fields as Release reset them.
        /// </summary>
        public class AnimData
        {
            public GameObject LogicObject { get; private set; }
            public NBase.NObject.Resource.GameObject Resource { get; set; }
            public EzPackedSprite Sprite { get; set; }
            public float StartTime { get; set; }
            public float TimeLength { get; set; }
            public bool LoopCycle { get; set; }
            public float Elapse { get; set; }
            public bool Pending { get; set; }
            public void Init(GameObject logicObject)
            {
                this.LogicObject = logicObject;
                this.Pending = false;
            }
            public static AnimData Capture(GameObject logicObject)
            {
                AnimData result = NBase.NObject.SimplePool<AnimData>.Capture();
                result.Init(logicObject);
                return result;
            }
            public static void Release(AnimData animData)
            {
                if (animData == null) return;
                animData.LogicObject = null;
                animData.Resource = null;
                animData.Sprite = null;
                animData.StartTime = 0f;
                animData.TimeLength = 0f;
                animData.LoopCycle = false;
                animData.Elapse = 0f;
                animData.Pending = false;
                NBase.NObject.SimplePool<AnimData>.Release(animData);
            }
        }

        public Context Context                                  { get; private set; }
        public ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.VisualElement Flyweight         { get; set; }
        public ulong Tick                                       { get; set; }
        public Vector3 LocalPosition                            { get; set; }
        public int zOrder                                       { get; set; }
        public GameObject ParentObject                          { get; set; }
        public AnimData Anim                                    { get; set; }
        public SoundData Sound                                  { get; set; }
        public OnLoadSuccess LoadSuccess                        { get; set; }
        public void Init(Context context, ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, ulong visualTick, Vector3 localPosition, GameObject parentObject, int zOrder)
        {
            this.Context = context;
            this.Flyweight = flyweight;
            this.Tick = visualTick;
            this.LocalPosition = localPosition;
            this.ParentObject = parentObject;
            this.zOrder = zOrder;
        }
        /// <summary>
        /// Sound-only overload used by BuildSound: Flyweight is null, local position zero and
        /// zOrder 0, so readers of a Visual must allow a null Flyweight.
        /// </summary>
        public void Init(Context context, ulong visualTick, GameObject parentObject)
        {
            this.Context = context;
            this.Flyweight = null;
            this.Tick = visualTick;
            this.LocalPosition = Vector3.zero;
            this.ParentObject = parentObject;
            this.zOrder = 0;
        }
        public static Visual Capture(Context context, ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, ulong visualTick, Vector3 localPosition, GameObject parentObject, int zOrder)
        {
            Visual result = NBase.NObject.SimplePool<Visual>.Capture();
            result.Init(context, flyweight, visualTick, localPosition, parentObject, zOrder);
            return result;
        }
        public static Visual Capture(Context context, ulong visualTick, GameObject parentObject)
        {
            Visual result = NBase.NObject.SimplePool<Visual>.Capture();
            result.Init(context, visualTick, parentObject);
            return result;
        }
        public static void Release(Visual instance)
        {
            if (instance != null)
            {
                instance.Release();
            }
        }
        /// <summary>
        /// Tells the Context first, which may release it when this was its last visual, then resets
        /// fields and hands Anim and Sound back to their pools before pooling itself.
        /// </summary>
        public void Release()
        {
            this.Context.TryRelease(this);
            this.Context = null;
            this.ParentObject = null;
            this.Flyweight = null;
            this.Tick          = 0ul;
            this.zOrder = 0;
            this.LoadSuccess = null;
            AnimData.Release(this.Anim);
            this.Anim = null;
            SoundData.Release(this.Sound);
            this.Sound = null;
            NBase.NObject.SimplePool<Visual>.Release(this);
        }
    }
}
