namespace NGameObject.NObject.NField.NEffect
{
    /// <summary>
    /// Groups the visuals of one skill effect on one agent, with the skill and the action frame it was started on, so they can be released as a set.
    /// </summary>
    public class SkillRoot
    {
        public global::System.Collections.Generic.HashSet<Skill> Tree { get; private set; }
        public Agent Agent { get; private set; }
        public ushort SkillIndex { get; private set; }
        public byte SkillOrder { get; private set; }
        public int SkillActionFrame { get; private set; }
        public void Init(Agent agent, ushort skillIndex, byte skillOrder, int skillActionFrame)
        {
            this.Agent = agent;
            this.SkillIndex = skillIndex;
            this.SkillOrder = skillOrder;
            this.SkillActionFrame = skillActionFrame;
            this.Tree = NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<Skill>>.Capture();
        }
        public static SkillRoot Capture(Agent agent, ushort skillIndex, byte skillOrder, int skillActionFrame)
        {
            SkillRoot result = NBase.NObject.SimplePool<SkillRoot>.Capture();
            result.Init(agent, skillIndex, skillOrder, skillActionFrame);
            return result;
        }
        /// <summary>
        /// The root returns to the pool once its set is empty.
        /// </summary>
        public void TryRelease(Skill item)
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
            global::System.Collections.Generic.HashSet<Skill> tree = this.Tree; this.Tree = null;
            foreach(var i in tree) { i.Release(); } tree.Clear();
            NBase.NObject.SimplePool<global::System.Collections.Generic.HashSet<Skill>>.Release(tree);
            this.Agent = null;
            this.SkillIndex = 0;
            this.SkillOrder = 0;
            this.SkillActionFrame = 0;
            NBase.NObject.SimplePool<SkillRoot>.Release(this);
        }
    }

    /// <summary>
    /// A pooled skill effect visual owned by a SkillRoot.
    /// </summary>
    public class Skill : NBase.ALogicObject
    {
        public SkillRoot Root { get; private set; }
        public NCommon.Visual Visual { get; private set; }
        public void Init(SkillRoot root, NCommon.Visual visual)
        {
            this.Root = root;
            this.Visual = visual;
        }
        public static Skill Capture(SkillRoot root, NCommon.Visual visual)
        {
            Skill result = NBase.NObject.SimplePool<Skill>.Capture();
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
            NBase.NObject.SimplePool<Skill>.Release(this);
        }
    }
}
