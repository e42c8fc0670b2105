/*
 * Pooled projectile effect tree: BulletRoot stores the launch data shared by a group of Bullet
 * children (source agent, target info, target width, travel time, effect position, marker handle,
 * effect index and vertical flags), and each Bullet pairs the root with one Visual. Objects come
 * from SimplePool via Capture, which fills them with Init. Releasing a Bullet removes it from the
 * root and releases its Visual; the root goes back to the pool with its child set once the set is
 * empty, and releasing the root directly releases every remaining child.
 */
namespace NGameObject.NObject.NField.NEffect
{
    public class BulletRoot
    {
        public global::System.Collections.Generic.HashSet<Bullet> Tree { get; private set; }
        public Agent FromAgent                                          { get; private set; }
        public Logic.NFeature.NResult.Target.AgentInfo ToAgentInfo      { get; private set; }
        public int ToTargetFrontMaxWidth                                { get; private set; }
        public uint MoveTimeLength                                      { get; private set; }
        public UnityEngine.Vector2 EffectPosition                       { get; private set; }
        public uint MarkerHandle                                        { get; private set; }
        public ushort EffectIndex                                       { get; private set; }
        public bool Vertical                                            { get; private set; }
        public bool VerticalUp                                          { get; private set; }
        public void Init(Agent fromAgent, Logic.NFeature.NResult.Target.AgentInfo toAgentInfo, int toTargetFrontMaxWidth, uint moveTimeLength, UnityEngine.Vector2 effectPosition, uint markerHandle, ushort effectIndex, bool vertical, bool verticalUp)
        {
            this.FromAgent              = fromAgent;
            this.ToAgentInfo            = toAgentInfo;
            this.ToTargetFrontMaxWidth  = toTargetFrontMaxWidth;
            this.MoveTimeLength         = moveTimeLength;
            this.EffectPosition         = effectPosition;
            this.MarkerHandle           = markerHandle;
            this.EffectIndex            = effectIndex;
            this.Vertical               = vertical;
            this.VerticalUp             = verticalUp;
            // A fresh pooled set is taken on every Init; Release hands it back cleared.
            this.Tree                   = NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<Bullet>>.Capture();
        }
        public static BulletRoot Capture(Agent fromAgent, Logic.NFeature.NResult.Target.AgentInfo toAgentInfo, int toTargetFrontMaxWidth, uint moveTimeLength, UnityEngine.Vector2 effectPosition, uint markerHandle, ushort effectIndex, bool vertical, bool verticalUp)
        {
            BulletRoot result = NBase.NObject.SimplePool<BulletRoot>.Capture();
            result.Init(fromAgent, toAgentInfo, toTargetFrontMaxWidth, moveTimeLength, effectPosition, markerHandle, effectIndex, vertical, verticalUp);
            return result;
        }
        public void TryRelease(Bullet bullet)
        {
            // A null Tree means Release is already running or done, so nothing more is done.
            if(this.Tree == null) return;
            if(this.Tree.Contains(bullet))
                this.Tree.Remove(bullet);
            // The root releases itself only when its set is empty after the removal.
            if(this.Tree.Count > 0) return;
            this.Release();
        }
        public void Release()
        {
            // Tree is swapped to null before iterating because each Bullet.Release calls
            // TryRelease, which would otherwise remove entries from the set mid-enumeration and
            // could start this root's Release a second time once the set emptied.
            global::System.Collections.Generic.HashSet<Bullet> tree = this.Tree; this.Tree = null;
            foreach(var i in tree) { i.Release(); } tree.Clear();
            NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<Bullet>>.Release(tree);
            NBase.NObject.SimplePool<BulletRoot>.Release(this);
        }
    }
    public class Bullet : NBase.ALogicObject
    {
        public BulletRoot Root                    { get; private set; }
        public NCommon.Visual Visual            { get; private set; }
        public void Init(BulletRoot root, NCommon.Visual visual)
        {
            this.Root    = root;
            this.Visual  = visual;
        }
        public static Bullet Capture(BulletRoot root, NCommon.Visual visual)
        {
            Bullet result = NBase.NObject.SimplePool<Bullet>.Capture();
            result.Init(root, visual);
            return result;
        }
        public void Release()
        {
            // The root is told first, so it can drop this bullet and release itself if this was
            // the last one; the Visual is released after.
            this.Root.TryRelease(this);
            this.Root = null;
            this.Visual.Release();
            this.Visual = null;
            NBase.NObject.SimplePool<Bullet>.Release(this);
        }
    }
}
