/*
 * Pooled buff effect tree: BuffRoot records the agent, buff handle and buff table row shared by
 * its Buff children, each of which owns one Visual. Capture takes an object from SimplePool and
 * runs Init on it. A child's Release detaches it from the root and releases its Visual, and the
 * root returns itself and its set to the pool when the set becomes empty; BuffRoot.Release in turn
 * releases all remaining children.
 */
namespace NGameObject.NObject.NField.NEffect
{
    public class BuffRoot
    {
        public global::System.Collections.Generic.HashSet<Buff> Tree { get; private set; }
        public Agent Agent                                           { get; private set; }
        public uint BuffHandle                                       { get; private set; }
        public Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight BuffFlyweight { get; private set; }
        public void Init(Agent agent, uint buffHandle, Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight flyweight)
        {
            this.Agent             = agent;
            this.BuffHandle        = buffHandle;
            this.BuffFlyweight     = flyweight;
            this.Tree              = NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<Buff>>.Capture();
        }
        public static BuffRoot Capture(Agent agent, uint buffHandle, Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight flyweight)
        {
            BuffRoot result = NBase.NObject.SimplePool<BuffRoot>.Capture();
            result.Init(agent, buffHandle, flyweight);
            return result;
        }
        public void TryRelease(Buff buff)
        {
            // Returns without effect once the root has started or finished Release, since Release
            // nulls Tree first.
            if(this.Tree == null) return;
            if(this.Tree.Contains(buff))
                this.Tree.Remove(buff);
            if(this.Tree.Count > 0) return;
            this.Release();
        }
        public void Release()
        {
            // Nulling Tree first stops the re-entrant TryRelease calls made by each child's
            // Release from touching the set during the foreach.
            global::System.Collections.Generic.HashSet<Buff> tree = this.Tree; this.Tree = null;
            foreach(var i in tree) { i.Release(); } tree.Clear();
            NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<Buff>>.Release(tree);
            this.Agent = null;
            this.BuffHandle = 0u;
            this.BuffFlyweight = null;
            NBase.NObject.SimplePool<BuffRoot>.Release(this);
        }
    }
    public class Buff : NBase.ALogicObject
    {
        public BuffRoot Root                    { get; private set; }
        public NCommon.Visual Visual            { get; private set; }
        public void Init(BuffRoot root, NCommon.Visual visual)
        {
            this.Root    = root;
            this.Visual  = visual;
        }
        public static Buff Capture(BuffRoot root, NCommon.Visual visual)
        {
            Buff result = NBase.NObject.SimplePool<Buff>.Capture();
            result.Init(root, visual);
            return result;
        }
        public void Release()
        {
            // Detaching from the root must come before Root is cleared; this call may release the
            // whole BuffRoot when this was its last child.
            this.Root.TryRelease(this);
            this.Root = null;
            this.Visual.Release();
            this.Visual = null;
            NBase.NObject.SimplePool<Buff>.Release(this);
        }
    }
}
