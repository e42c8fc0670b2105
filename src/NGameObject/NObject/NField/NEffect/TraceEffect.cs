/*
 * Pools trace effect visuals per agent and character effect flyweight. TraceEffectRoot.Capture
 * takes a root and its set from pools, and TraceEffect.Capture takes an effect that points back at
 * that root. Releasing an effect removes it from the root's set, and releasing the root releases
 * every effect still in the set.
 */
namespace NGameObject.NObject.NField.NEffect
{
    /// <summary>
    /// Groups the visuals of one trace character effect on one agent.
    /// </summary>
    public class TraceEffectRoot
    {
        public global::System.Collections.Generic.HashSet<TraceEffect> Tree { get; private set; }
        public Agent Agent { get; private set; }
        public ClientLogic.Table.NFlyweight.NItem.CharacterEffect.BinaryFlyweight Flyweight { get; private set; }
        public void Init(Agent agent, ClientLogic.Table.NFlyweight.NItem.CharacterEffect.BinaryFlyweight flyweight)
        {
            this.Agent = agent;
            this.Flyweight = flyweight;
            // Tree is non-null only between Init and Release, and TryRelease treats a null Tree as
            // "already released".
            this.Tree = NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<TraceEffect>>.Capture();
        }
        public static TraceEffectRoot Capture(Agent agent, ClientLogic.Table.NFlyweight.NItem.CharacterEffect.BinaryFlyweight flyweight)
        {
            TraceEffectRoot result = NBase.NObject.SimplePool<TraceEffectRoot>.Capture();
            result.Init(agent, flyweight);
            return result;
        }
        /// <summary>
        /// The root returns to the pool once its set is empty.
        /// </summary>
        public void TryRelease(TraceEffect traceEffect)
        {
            if(this.Tree == null) return;
            if(this.Tree.Contains(traceEffect))
                this.Tree.Remove(traceEffect);
            // A root with two effects stays after the first effect is released and returns to the
            // pool on the second. An item that was not in the set still triggers the release when
            // the set is already empty.
            if(this.Tree.Count > 0) return;
            this.Release();
        }
        public void Release()
        {
            // Tree is nulled first, so the children's TryRelease calls back do nothing.
            global::System.Collections.Generic.HashSet<TraceEffect> tree = this.Tree; this.Tree = null;
            // Each child's Release calls back into TryRelease, which returns at once because Tree
            // is null. The set is therefore not changed while it is enumerated.
            foreach(var i in tree) { i.Release(); } tree.Clear();
            NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<TraceEffect>>.Release(tree);
            this.Agent = null;
            this.Flyweight = null;
            NBase.NObject.SimplePool<TraceEffectRoot>.Release(this);
        }
    }

    /// <summary>
    /// A pooled trace visual owned by a TraceEffectRoot.
    /// </summary>
    public class TraceEffect : NBase.ALogicObject
    {
        public TraceEffectRoot Root { get; private set; }
        public NCommon.Visual Visual { get; private set; }
        public void Init(TraceEffectRoot root, NCommon.Visual visual)
        {
            this.Root = root;
            this.Visual = visual;
        }
        public static TraceEffect Capture(TraceEffectRoot root, NCommon.Visual visual)
        {
            TraceEffect result = NBase.NObject.SimplePool<TraceEffect>.Capture();
            result.Init(root, visual);
            return result;
        }
        public void Release()
        {
            // The root is told while Root is still set. If this was its last effect, the root goes
            // back to the pool before this visual is released.
            this.Root.TryRelease(this);
            this.Root = null;
            this.Visual.Release();
            this.Visual = null;
            NBase.NObject.SimplePool<TraceEffect>.Release(this);
        }
    }
}
