namespace NGameObject.NObject.NField.NEffect
{
    /// <summary>
    /// Groups the visuals of one plain effect; an infinite root keeps looping until released.
    /// </summary>
    public class NormalRoot
    {
        public global::System.Collections.Generic.HashSet<Normal> Tree { get; private set; }
        public bool Infinite { get; set; }
        public void Init()
        {
            this.Infinite = false;
            this.Tree = NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<Normal>>.Capture();
        }
        public static NormalRoot Capture()
        {
            NormalRoot result = NBase.NObject.SimplePool<NormalRoot>.Capture();
            result.Init();
            return result;
        }
        /// <summary>
        /// The root returns to the pool once its set is empty.
        /// </summary>
        public void TryRelease(Normal normal)
        {
            if(this.Tree == null) return;
            if(this.Tree.Contains(normal))
                this.Tree.Remove(normal);
            if(this.Tree.Count > 0) return;
            this.Release();
        }
        public void Release()
        {
            // Tree is nulled first, so the children's TryRelease calls back do nothing.
            global::System.Collections.Generic.HashSet<Normal> tree = this.Tree; this.Tree = null;
            foreach(var i in tree) { i.Release(); } tree.Clear();
            NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<Normal>>.Release(tree);
            NBase.NObject.SimplePool<NormalRoot>.Release(this);
        }
    }

    /// <summary>
    /// A pooled plain effect visual owned by a NormalRoot.
    /// </summary>
    public class Normal : NBase.ALogicObject
    {
        public NormalRoot Root { get; private set; }
        public NCommon.Visual Visual { get; private set; }
        public void Init(NormalRoot root, NCommon.Visual visual)
        {
            this.Root = root;
            this.Visual = visual;
        }
        public static Normal Capture(NormalRoot root, NCommon.Visual visual)
        {
            Normal result = NBase.NObject.SimplePool<Normal>.Capture();
            result.Init(root, visual);
            return result;
        }
        public void Release()
        {
            // Must precede clearing Root, because it may release the root.
            this.Root.TryRelease(this);
            this.Root = null;
            this.Visual.Release();
            this.Visual = null;
            NBase.NObject.SimplePool<Normal>.Release(this);
        }
    }
}
