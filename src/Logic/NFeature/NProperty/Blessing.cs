/*
 * Holds a character's active blessings in a normal list and a bonus list, plus a grade, all as
 * table flyweights. Deserialize resets and refills them from a packet, and IsEnable reports
 * whether any blessing is present.
 */
using System.Collections.Generic;
using Logic.NTable.NFlyweight.NStatic;
using Swift.Infra.IO;

namespace Logic.NFeature.NProperty
{
    public class Blessing
    {
        public bool Change;

        private List<Logic.NTable.NFlyweight.NStatic.Blessing.Flyweight> list = new List<NTable.NFlyweight.NStatic.Blessing.Flyweight>();
        private List<Logic.NTable.NFlyweight.NStatic.Blessing.Flyweight> bonusList = new List<NTable.NFlyweight.NStatic.Blessing.Flyweight>();

        public List<Logic.NTable.NFlyweight.NStatic.Blessing.Flyweight> List { get { return this.list; } }
        public List<Logic.NTable.NFlyweight.NStatic.Blessing.Flyweight> BonusList { get { return this.bonusList; } }

        public Logic.NTable.NFlyweight.NStatic.MapleGrade.Flyweight Grade { private set; get; }

        /// <summary>
        /// True when either list has at least one entry; for example, 0 normal and 2 bonus
        /// blessings give true.
        /// </summary>
        public bool IsEnable()
        {
            var _count = this.list.Count;
            var _bonusCount = this.bonusList.Count;
            var _sumCount = _count + _bonusCount;
            if (0 != _sumCount)
            {
                return (true);
            }

            return (false);
        }

        /// <summary>
        /// Clears both lists and Grade first, so each packet replaces the old state. Wire order: a
        /// byte count and that many ushort blessing indices, the same again for the bonus list,
        /// then a ushort grade index. The byte counts cap each list at 255 entries.
        /// </summary>
        public void Deserialize(AReader reader)
        {
            this.list.Clear();
            this.bonusList.Clear();
            this.Grade = null;

            bool _return;

            byte _nodCount;
            _return = reader.Read(out _nodCount);
            NSystem.Static.Trace.Assert(_return, string.Empty);

            {
                ushort _nodeIndex;
                int _nodeArray = 0;
                int _nodeCount = _nodCount;
                for (; _nodeArray < _nodeCount; _nodeArray++)
                {
                    _return = reader.Read(out _nodeIndex);
                    NSystem.Static.Trace.Assert(_return, string.Empty);
                    NTable.NFlyweight.NStatic.Blessing.Flyweight _nod = NTable.NFlyweight.NStatic.Blessing.Static.Instance.Container.SearchIndex(_nodeIndex);
                    NSystem.Static.Trace.Assert(null != _nod, string.Empty);
                    this.list.Add(_nod);
                }
            }

            byte _nodbonusCount;
            _return = reader.Read(out _nodbonusCount);
            NSystem.Static.Trace.Assert(_return, string.Empty);
            {
                ushort _nodeIndex;
                int _nodeArray = 0;
                int _nodeCount = _nodbonusCount;
                for (; _nodeArray < _nodeCount; _nodeArray++)
                {
                    _return = reader.Read(out _nodeIndex);
                    NSystem.Static.Trace.Assert(_return, string.Empty);
                    NTable.NFlyweight.NStatic.Blessing.Flyweight _nod = NTable.NFlyweight.NStatic.Blessing.Static.Instance.Container.SearchIndex(_nodeIndex);
                    NSystem.Static.Trace.Assert(null != _nod, string.Empty);
                    this.bonusList.Add(_nod);
                }
            }

            ushort _nodegrade;
            _return = reader.Read(out _nodegrade);
            NSystem.Static.Trace.Assert(_return, string.Empty);
            // Unlike the blessing lookups, the grade lookup has no null assert before it is
            // stored.
            NTable.NFlyweight.NStatic.MapleGrade.Flyweight _nodeg = NTable.NFlyweight.NStatic.MapleGrade.Static.Instance.Container.SearchIndex(_nodegrade);

            this.Grade = _nodeg;
        }

        /// <summary>
        /// Writes an empty block for this object; neither list nor the grade is written.
        /// </summary>
        public void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (XmlFormatter xmlFormatter = new XmlFormatter(xmlWriter, this))
            {

            }
        }
    }
}
