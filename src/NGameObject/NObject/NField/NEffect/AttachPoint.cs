/*
 * Pooled pair that ties effect visuals to a UI widget: AttachPointRoot holds the shared widget,
 * scale, layer, end tick and loop flag plus a set of AttachPoint children, and each AttachPoint
 * pairs that root with one Visual. Both types come from SimplePool through Capture, which runs
 * Init on the pooled object. Releasing a child removes it from the root's set and releases its
 * Visual, and the root goes back to the pool once the set is empty; releasing the root releases
 * every child still in the set.
 */
namespace NGameObject.NObject.NField.NEffect
{
    public class AttachPointRoot
    {
        public global::System.Collections.Generic.HashSet<AttachPoint> Tree { get; private set; }
        public UIWidget AttachPoint         { get; private set; }
        public float ScaleMultiple          { get; private set; }
        public int Layer                    { get; private set; }
        public ulong EndTick                { get; private set; }
        public bool Loop                    { get; private set; }
        public void Init(UIWidget AttachPoint, float ScaleMultiple, int Layer, ulong EndTick, bool Loop)
        {
            this.AttachPoint    = AttachPoint;
            this.ScaleMultiple  = ScaleMultiple;
            this.Layer          = Layer;
            this.EndTick        = EndTick;
            this.Loop           = Loop;
            // The child set is pooled too, and Release clears it before handing it back.
            this.Tree           = NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<AttachPoint>>.Capture();
        }
        public static AttachPointRoot Capture(UIWidget attachPoint, float scaleMultiple, int layer, ulong endTick, bool loop)
        {
            AttachPointRoot result = NBase.NObject.SimplePool<AttachPointRoot>.Capture();
            result.Init(attachPoint, scaleMultiple, layer, endTick, loop);
            return result;
        }
        public void TryRelease(AttachPoint attachPoint)
        {
            if(this.Tree == null) return;
            // A child that is not in the set is ignored here, but the root is still released below
            // if the set is empty.
            if(this.Tree.Contains(attachPoint))
                this.Tree.Remove(attachPoint);
            if(this.Tree.Count > 0) return;
            this.Release();
        }
        public void Release()
        {
            // Tree is nulled before the loop so that each child's Release, which calls back into
            // TryRelease, returns at the null check instead of changing the set while it is being
            // enumerated.
            global::System.Collections.Generic.HashSet<AttachPoint> tree = this.Tree; this.Tree = null;
            foreach(var i in tree) { i.Release(); } tree.Clear();
            NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<AttachPoint>>.Release(tree);
            this.AttachPoint = null;
            NBase.NObject.SimplePool<AttachPointRoot>.Release(this);
        }
    }
    public class AttachPoint : NBase.ALogicObject
    {
        public AttachPointRoot Root             { get; private set; }
        public NCommon.Visual Visual            { get; private set; }
        public void Init(AttachPointRoot root, NCommon.Visual visual)
        {
            this.Root    = root;
            this.Visual  = visual;
        }
        public static AttachPoint Capture(AttachPointRoot root, NCommon.Visual visual)
        {
            AttachPoint result = NBase.NObject.SimplePool<AttachPoint>.Capture();
            result.Init(root, visual);
            return result;
        }
        public void Release()
        {
            this.Root.TryRelease(this);
            this.Root = null;
            this.Visual.Release();
            this.Visual = null;
            NBase.NObject.SimplePool<AttachPoint>.Release(this);
        }
    }
}
