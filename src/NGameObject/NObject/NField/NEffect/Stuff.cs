namespace NGameObject.NObject.NField.NEffect
{
    /// <summary>
    /// Groups the visuals of one dropped stuff effect on its agent.
    /// </summary>
    public class StuffRoot
    {
        public global::System.Collections.Generic.HashSet<Stuff> Tree { get; private set; }
        public Agent Agent { get; private set; }
        public void Init(Agent agent)
        {
            this.Agent = agent;
            this.Tree = NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<Stuff>>.Capture();
        }
        public static StuffRoot Capture(Agent agent)
        {
            StuffRoot result = NBase.NObject.SimplePool<StuffRoot>.Capture();
            result.Init(agent);
            return result;
        }
        /// <summary>
        /// The root returns to the pool once its set is empty.
        /// </summary>
        public void TryRelease(Stuff item)
        {
            if(this.Tree == null) return;
            if(this.Tree.Contains(item))
                this.Tree.Remove(item);
            if(this.Tree.Count > 0) return;
            this.Release();
        }
        public void Release()
        {
            // Tree is nulled first, so the children's TryRelease calls back do nothing.
            global::System.Collections.Generic.HashSet<Stuff> tree = this.Tree; this.Tree = null;
            foreach(var i in tree) { i.Release(); } tree.Clear();
            NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<Stuff>>.Release(tree);
            this.Agent = null;
            NBase.NObject.SimplePool<StuffRoot>.Release(this);
        }
    }

    /// <summary>
    /// A pooled stuff effect visual owned by a StuffRoot.
    /// </summary>
    public class Stuff : NBase.ALogicObject
    {
        public StuffRoot Root { get; private set; }
        public NCommon.Visual Visual { get; private set; }
        public void Init(StuffRoot root, NCommon.Visual visual)
        {
            this.Root = root;
            this.Visual = visual;
        }
        public static Stuff Capture(StuffRoot root, NCommon.Visual visual)
        {
            Stuff result = NBase.NObject.SimplePool<Stuff>.Capture();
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
            NBase.NObject.SimplePool<Stuff>.Release(this);
        }
    }
}
