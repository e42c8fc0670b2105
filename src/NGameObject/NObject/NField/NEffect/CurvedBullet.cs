/*
 * Pooled curved projectile tree: CurvedBulletRoot holds the launch data (source agent, travel
 * time, marker handle, effect index, start and end positions, return, direction and vertical
 * flags) for a set of CurvedBullet children, each owning one Visual. Capture takes each object
 * from SimplePool and initialises it. A child's Release detaches it from the root and releases its
 * Visual; the root returns to the pool with its set when the set empties, and releasing the root
 * directly releases all remaining children.
 */
namespace NGameObject.NObject.NField.NEffect
{
    public class CurvedBulletRoot
    {
        /// <summary>
        /// Unlike the other effect roots, these settings are public fields, so any code may change
        /// them after Init.
        /// </summary>
        public Agent FromAgent;
        public uint MoveTimeLength;
        public uint MarkerHandle;
        public ushort EffectIndex;
        public UnityEngine.Vector3 FromPosition;
        public UnityEngine.Vector2 ToPosition;
        public bool Return;
        public bool Direction;
        public bool Vertical;
        public global::System.Collections.Generic.HashSet<CurvedBullet> Tree { get; private set; }
        public void Init(Agent fromAgent, uint moveTimeLength, uint markerHandle, ushort effectIndex, UnityEngine.Vector3 fromPosition, UnityEngine.Vector3 toPosition, bool direction, bool vertical, bool Return)
        {
            this.FromAgent       = fromAgent;
            this.MoveTimeLength  = moveTimeLength;
            this.MarkerHandle    = markerHandle;
            this.EffectIndex     = effectIndex;
            this.FromPosition    = fromPosition;
            // ToPosition is a Vector2, so the implicit Vector3-to-Vector2 conversion drops z: a
            // target of (3, 4, 5) is stored as (3, 4).
            this.ToPosition      = toPosition;
            this.Direction       = direction;
            this.Vertical        = vertical;
            this.Return          = Return;
            this.Tree            = NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<CurvedBullet>>.Capture();
        }
        public static CurvedBulletRoot Capture(Agent fromAgent, uint moveTimeLength, uint markerHandle, ushort effectIndex, UnityEngine.Vector3 fromPosition, UnityEngine.Vector3 toPosition, bool direction, bool vertical, bool Return)
        {
            CurvedBulletRoot result = NBase.NObject.SimplePool<CurvedBulletRoot>.Capture();
            result.Init(fromAgent, moveTimeLength, markerHandle, effectIndex, fromPosition, toPosition, direction, vertical, Return);
            return result;
        }
        public void TryRelease(CurvedBullet curvedBullet)
        {
            // Release nulls Tree before releasing children, so their callbacks stop here.
            if(this.Tree == null) return;
            if(this.Tree.Contains(curvedBullet))
                this.Tree.Remove(curvedBullet);
            if(this.Tree.Count > 0) return;
            this.Release();
        }
        public void Release()
        {
            // Detaching the set first keeps each child's TryRelease callback from modifying it
            // during the loop.
            global::System.Collections.Generic.HashSet<CurvedBullet> tree = this.Tree; this.Tree = null;
            foreach(var i in tree) { i.Release(); }
            tree.Clear();
            NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<CurvedBullet>>.Release(tree);
            this.FromAgent       = null;
            NBase.NObject.SimplePool<CurvedBulletRoot>.Release(this);
        }
    }
    public class CurvedBullet : NBase.ALogicObject
    {
        public CurvedBulletRoot Root                    { get; private set; }
        public NCommon.Visual Visual            { get; private set; }
        public void Init(CurvedBulletRoot root, NCommon.Visual visual)
        {
            this.Root    = root;
            this.Visual  = visual;
        }
        public static CurvedBullet Capture(CurvedBulletRoot root, NCommon.Visual visual)
        {
            CurvedBullet result = NBase.NObject.SimplePool<CurvedBullet>.Capture();
            result.Init(root, visual);
            return result;
        }
        public void Release()
        {
            // May release the whole root if this is its last child, so it runs before Root is
            // cleared.
            this.Root.TryRelease(this);
            this.Root = null;
            this.Visual.Release();
            this.Visual = null;
            NBase.NObject.SimplePool<CurvedBullet>.Release(this);
        }
    }
}
