/*
 * Defines burning-character events: a time window, a level range, a bonus level, an optional buff
 * and the server groups the event applies to. On load, an entry is rejected if its start is not
 * before its end. Otherwise its server groups are indexed by GroupIndex, and Static.current is set
 * to the entry with the earliest start seen so far. GetActive then reports which event covers a
 * given local time, reusing current while it is still valid and rescanning the container once it
 * has ended.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Logic.NTable.NFlyweight.NBattle;

namespace Logic.NTable.NFlyweight.NEvent
{
    public class BurningCharacter
    {
        [Flyweight("EventBurningCharacter")]
        public class Flyweight : AFlyweight
        {
            public Swift.Infra.NFlyweight.Code Code;
            public Index Index;
            public DateTime StartTime;
            public DateTime EndTime;
            public Integer StartLevel;
            public Integer EndLevel;
            public Integer BonusLevel;
            public CodeRef<Buff.Flyweight> Buff;

            /// <summary>
            /// Maps GroupIndex to its element; filled in OnAfterLoad from ApplyServer.
            /// </summary>
            public Dictionary<int, ServerElement> ApplyServerTree { get { return applyServerTree; } }
            private Dictionary<int, ServerElement> applyServerTree = new Dictionary<int, ServerElement>();
            public Elements<ServerElement> ApplyServer;

            /// <summary>
            /// True when any listed group has GroupIndex 0.
            /// </summary>
            public bool ApplyGlobal { get; set; }

            public Flyweight()
            {
                this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
                this.Index = new Index("Index", this);
                this.StartTime = new DateTime("StartTime", this);
                this.EndTime = new DateTime("EndTime", this);
                this.StartLevel = new Integer("StartLevel", this);
                this.EndLevel = new Integer("EndLevel", this);
                this.BonusLevel = new Integer("BonusLevel", this);
                this.Buff = new CodeRef<Buff.Flyweight>("Buff", this);

                this.ApplyServer = new Elements<ServerElement>("ApplyServer", this);
                this.Buff.SetNullable();
            }

            public class ServerElement : AElement
            {
                public Integer GroupIndex;

                public ServerElement()
                {
                    this.GroupIndex = new Integer("GroupIndex", this);
                }
            }
        }

        private class Extend : Swift.Infra.NFlyweight.IExtend
        {

            #region IExtend Members

            public void OnAfterLoad(AFlyweight aFlyweight, Dictionary<string, string> row)
            {
                Flyweight flyweight = aFlyweight as Flyweight;
                // Equal times are rejected too; a rejected entry returns before it can touch
                // current or its server tree.
                if (flyweight.StartTime.Value >= flyweight.EndTime.Value)
                {
                    Swift.Infra.NSheet.Static.Error.CriticalLoadFail(flyweight.Code.Value, "Wrong BurinigCharacter Time", "Wrong BurinigCharacter Time");
                    return;
                }

                // Keeps the earliest start; on a tie, the entry loaded first stays.
                if (Static.Instance.current == null || Static.Instance.current.StartTime.Value > flyweight.StartTime.Value)
                {
                    Static.Instance.current = flyweight;
                }

                var applyServerEnumerator = flyweight.ApplyServer.GetEnumerator();
                while (applyServerEnumerator.MoveNext())
                {
                    Flyweight.ServerElement el = applyServerEnumerator.Current;
                    // A repeated GroupIndex makes Dictionary.Add throw.
                    flyweight.ApplyServerTree.Add(el.GroupIndex.Value, el);
                    if (0 == el.GroupIndex.Value) { flyweight.ApplyGlobal = true; }
                }
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }

            #endregion
        }

        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Cached candidate shared by OnAfterLoad and GetActive; GetActive may replace it or
            /// set it to null.
            /// </summary>
            public Flyweight current;
            public Static() : base(new Extend())
            {
            }

            private static BurningCharacter.Static instance = new Static();

            public static BurningCharacter.Static Instance
            {
                get
                {
                    return instance;
                }
            }

            /// <summary>
            /// Returns current if localTime falls inside its window, with both ends inclusive, and
            /// returns null if current has not started yet. Once current has ended, it picks the
            /// earliest-starting entry whose end is not before localTime, stores it as current, and
            /// returns it only if it has started. Example: windows 1–5 and 10–20 at time 7 return
            /// null but store the second window, so calls before time 10 return null at once.
            /// </summary>
            public Flyweight GetActive(System.DateTime localTime)
            {
                if (null == current) { return null; }
                if (this.current.StartTime.Value <= localTime && localTime <= this.current.EndTime.Value) { return this.current; }
                else if (this.current.StartTime.Value > localTime) { return null; }
                this.current = null;
                var enumerator = Instance.Container.GetEnumerator();
                Flyweight flyweight = null;
                while (enumerator.MoveNext())
                {
                    flyweight = enumerator.Current as Flyweight;
                    if (localTime > flyweight.EndTime.Value) { continue; }
                    if (this.current == null || this.current.StartTime.Value > flyweight.StartTime.Value)
                    {
                        this.current = flyweight;
                    }
                }
                // Null here means every entry has ended; current then stays null, and every later
                // call returns at the first check.
                if (null == this.current || this.current.StartTime.Value > localTime) { return null; }
                return this.current;
            }
        }
    }
}
