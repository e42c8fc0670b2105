/*
 * Defines the daily dungeon table: each row has boss text and icons, a list of mode codes that
 * refer to DailyDungeonMode rows, and a list of weekday names. After each row loads,
 * Extend.OnAfterLoad parses the weekday names into DayOfWeek values and fills the row's DayTree. A
 * name that is not a DayOfWeek member is reported as a load failure and left out of DayTree.
 * Static is the singleton facade for the table.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;

namespace Logic.NTable.NFlyweight.NThemaDungeon
{
    public class DailyDungeon
    {
        /// <summary>
        /// A day entry is stored as plain text and turned into a DayOfWeek only in OnAfterLoad.
        /// </summary>
        public class DayElement : AElement
        {
            public Text Code;

            public DayElement() : base()
            {
                Code = new Text("Code", this);
            }
        }

        public class ModeElement : AElement
        {
            public CodeRef<NDailyDungeon.Mode.Flyweight> Code;

            public ModeElement() : base()
            {
                Code = new CodeRef<NDailyDungeon.Mode.Flyweight>("Code", this);
            }
        }


        [Flyweight("DailyDungeon")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;

            public Text BossLanguage;
            public Text BossIconName;
            public Text BossBigIconName;
            public Elements<ModeElement> Mode;
            public Elements<DayElement> Day;

            /// <summary>
            /// Filled per row by OnAfterLoad. It maps a weekday to the Day element that named it.
            /// </summary>
            Dictionary<DayOfWeek, DayElement> dayTree = new Dictionary<DayOfWeek, DayElement>();

            public Flyweight() : base()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                this.Mode = new Elements<ModeElement>("Mode", this);
                this.Day = new Elements<DayElement>("Day", this);
                this.BossIconName = new Text("BossIconName", this);
                this.BossBigIconName = new Text("BossBigIconName", this);
                this.BossLanguage = new Text("BossLanguage", this);
            }

            public Dictionary<DayOfWeek, DayElement> DayTree
            {
                get
                {
                    return dayTree;
                }
            }
        }

        class Extend : IExtend
        {

            public Extend() : base()
            {

            }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                var convertFlyweight = (flyweight as Flyweight);

                var iter = convertFlyweight.Day.GetEnumerator();
                while (iter.MoveNext())
                {
                    var element = iter.Current;

                    // Enum.IsDefined with a string checks member names exactly, with case.
                    // "Monday" passes, while "monday" or "1" fail and are reported through
                    // ValueLoadFail.
                    var enabled = Enum.IsDefined(typeof(DayOfWeek), element.Code.Value);
                    if (!enabled)
                    {
                        Swift.Infra.NSheet.Static.Error.ValueLoadFail("존재하지 않는 요일 입니다.");
                    }
                    else
                    {
                        var target = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), element.Code.Value);
                        // Dictionary.Add throws if a row lists the same weekday twice.
                        convertFlyweight.DayTree.Add(target, element);
                    }
                }
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }

        public class Static : Facade<Flyweight>
        {
            public Static() : base(new Extend())
            {

            }

            static Static instance = new Static();
            public static Static Instance
            {
                get
                {
                    return instance;
                }
            }
        }

    }
}
