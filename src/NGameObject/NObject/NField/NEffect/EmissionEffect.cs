/*
 * Pooled emission effect tree: EmissionEffectRoot stores the agent, character-effect table row and
 * an angle shared by its EmissionEffect children, each owning one Visual. Capture takes objects
 * from SimplePool and runs Init on them. Releasing a child removes it from the root and releases
 * its Visual, with the root returning to the pool once its set is empty; releasing the root
 * directly releases every child left in the set.
 */
namespace NGameObject.NObject.NField.NEffect
{
    public class EmissionEffectRoot
    {
        public global::System.Collections.Generic.HashSet<EmissionEffect> Tree { get; private set; }
        public Agent Agent { get; private set; }
        public ClientLogic.Table.NFlyweight.NItem.CharacterEffect.BinaryFlyweight Flyweight { get; private set; }
        public float angle {get;private set;} 
        public void Init(Agent agent, ClientLogic.Table.NFlyweight.NItem.CharacterEffect.BinaryFlyweight flyweight ,float angle)
        {
            this.Agent = agent;
            this.Flyweight = flyweight;
            this.angle = angle;
            // A new pooled set per Init; Release clears it before pooling it again.
            this.Tree = NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<EmissionEffect>>.Capture();
        }
        public static EmissionEffectRoot Capture(Agent agent, ClientLogic.Table.NFlyweight.NItem.CharacterEffect.BinaryFlyweight flyweight,float angle)
        {
            EmissionEffectRoot result = NBase.NObject.SimplePool<EmissionEffectRoot>.Capture();
            result.Init(agent, flyweight,angle);
            return result;
        }
        public void TryRelease(EmissionEffect emissionEffect)
        {
            // Skips all work after Release has begun, because Release nulls Tree first.
            if(this.Tree == null) return;
            if(this.Tree.Contains(emissionEffect))
                this.Tree.Remove(emissionEffect);
            if(this.Tree.Count > 0) return;
            this.Release();
        }
        public void Release()
        {
            // Tree is set to null ahead of the loop so that child releases re-entering TryRelease
            // leave the set untouched while it is enumerated.
            global::System.Collections.Generic.HashSet<EmissionEffect> tree = this.Tree; this.Tree = null;
            foreach(var i in tree) { i.Release(); } tree.Clear();
            NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<EmissionEffect>>.Release(tree);
            this.Agent = null;
            this.Flyweight = null;
            NBase.NObject.SimplePool<EmissionEffectRoot>.Release(this);
        }
    }

    public class EmissionEffect : NBase.ALogicObject
    {
        public EmissionEffectRoot Root { get; private set; }
        public NCommon.Visual Visual { get; private set; }
        public void Init(EmissionEffectRoot root, NCommon.Visual visual)
        {
            this.Root = root;
            this.Visual = visual;
        }
        public static EmissionEffect Capture(EmissionEffectRoot root, NCommon.Visual visual)
        {
            EmissionEffect result = NBase.NObject.SimplePool<EmissionEffect>.Capture();
            result.Init(root, visual);
            return result;
        }
        public void Release()
        {
            // Must run while Root is still set; it may release the root itself.
            this.Root.TryRelease(this);
            this.Root = null;
            this.Visual.Release();
            this.Visual = null;
            NBase.NObject.SimplePool<EmissionEffect>.Release(this);
        }
    }
}
