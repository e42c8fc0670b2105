namespace NGameObject.NObject.NField.NEffect
{
    /// <summary>
    /// Groups the visuals of one set-item effect on one agent: the set effect and, for animation sets, the animation it was started with.
    /// </summary>
    public class SetItemRoot
    {
        public global::System.Collections.Generic.HashSet<SetItem> Tree { get; private set; }
        public Agent Agent { get; private set; }
        public bool IsAnimationType { get; private set; }
        public string AnimationName { get; private set; }
        public ClientLogic.Table.NFlyweight.NItem.SetEffect.Flyweight Flyweight { get; private set; }
        public void Init(Agent agent, bool isAnimationType, string animationName, ClientLogic.Table.NFlyweight.NItem.SetEffect.Flyweight flyweight)
        {
            this.Agent = agent;
            this.IsAnimationType = isAnimationType;
            this.AnimationName = animationName;
            this.Flyweight = flyweight;
            this.Tree = NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<SetItem>>.Capture();
        }
        public static SetItemRoot Capture(Agent agent, bool isAnimationType, string animationName, ClientLogic.Table.NFlyweight.NItem.SetEffect.Flyweight flyweight)
        {
            SetItemRoot result = NBase.NObject.SimplePool<SetItemRoot>.Capture();
            result.Init(agent, isAnimationType, animationName, flyweight);
            return result;
        }
        /// <summary>
        /// The root returns to the pool once its set is empty.
        /// </summary>
        public void TryRelease(SetItem item)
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
            global::System.Collections.Generic.HashSet<SetItem> tree = this.Tree; this.Tree = null;
            foreach(var i in tree) { i.Release(); } tree.Clear();
            NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<SetItem>>.Release(tree);
            this.Agent = null;
            this.IsAnimationType = false;
            this.AnimationName = null;
            this.Flyweight = null;
            NBase.NObject.SimplePool<SetItemRoot>.Release(this);
        }
    }

    /// <summary>
    /// A pooled set-item effect visual owned by a SetItemRoot.
    /// </summary>
    public class SetItem : NBase.ALogicObject
    {
        public SetItemRoot Root { get; private set; }
        public NCommon.Visual Visual { get; private set; }
        public void Init(SetItemRoot root, NCommon.Visual visual)
        {
            this.Root = root;
            this.Visual = visual;
        }
        public static SetItem Capture(SetItemRoot root, NCommon.Visual visual)
        {
            SetItem result = NBase.NObject.SimplePool<SetItem>.Capture();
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
            NBase.NObject.SimplePool<SetItem>.Release(this);
        }
    }
}
