/*
 * Ties a wings state to a skill by index and resolves that skill from the static skill table only
 * when it is needed. LogicSkill looks the entry up by skillIndex on its first read and keeps the
 * result. The flyweight Init fills both the index and the cached entry at once. The index Init
 * clears the cached entry so the next read searches again. Only skillIndex is written to XML or
 * read from the stream.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra;

namespace Logic.NFeature.NProperty.NAction.NExtra
{
    /// <summary>   
    /// 双翅
    /// </summary>
    public class Wings : IExtra
    {
        public ushort skillIndex;

        private Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight logicSkill;

        public Wings()
        {
        }

        /// <summary>
        /// Caches the search result. If the search gives null, nothing is cached and every later
        /// read searches again. The setter replaces the cached entry without changing skillIndex.
        /// </summary>
        public Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight LogicSkill
        {
            get
            {
                if (logicSkill == null)
                {
                    logicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);
                }
                return logicSkill;
            }
            set
            {
                logicSkill = value;
            }
        }

        public override Byte Type { get { return 5; } }

        public override String Name { get { return "Wings"; } }

        public override void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (var formatter = new XmlFormatter(xmlWriter, this))
            {
                formatter.Write("SkillIndex", skillIndex);
            }
        }

        public override bool IsFutureTick(ulong currentTick)
        {
            return false;
        }

        /// <summary>
        /// Clears the cached skill so a later LogicSkill read looks up the new index instead of
        /// returning the entry for the previous one.
        /// </summary>
        public void Init(ushort skillIndex)
        {
            this.skillIndex = skillIndex;
            logicSkill = null;
        }

        /// <summary>
        /// Takes the index from the given entry, so a null argument throws a NullReferenceException
        /// before any field is stored.
        /// </summary>
        public void Init(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight logicSkill)
        {
            this.skillIndex = logicSkill.Index;
            this.logicSkill = logicSkill;
        }

        /// <summary>
        /// Reads only the index; the skill entry itself is not part of the stream.
        /// </summary>
        public void Init(AReader reader)
        {
            var tag = true;
            var result = reader.Read(out skillIndex);
            Trace.Assert(tag == result);
        }

        public static Wings Create(ushort skillIndex)
        {
            var obj = IWait.create<Wings>();
            obj.Init(skillIndex);
            return obj;
        }

        public static Wings Create(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight logicSkill)
        {
            var obj = IWait.create<Wings>();
            obj.Init(logicSkill);
            return obj;
        }

        public static Wings Create(AReader reader)
        {
            var obj = IWait.create<Wings>();
            obj.Init(reader);
            return obj;
        }

        public override void Destroy()
        {
            skillIndex = 0;
            logicSkill = null;
            destroy<Wings>();
        }
    }
}
