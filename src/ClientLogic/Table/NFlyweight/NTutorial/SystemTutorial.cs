/*
 * Defines the "Client.SystemTutorial" sheet: each row has an index, a subject name, a condition
 * holding a level, a skip flag and a contents name, plus fields filled at run time. Rows start
 * marked Discard and with an empty page tree. SystemTutorialPage's UpdateLink decides which rows
 * are registered, fills PageTree and FirstPage from the page sheet, and parses Subject into
 * eSubject. The Extend hooks here do nothing, so all tutorial linking depends on that page table's
 * validation pass.
 */
using Swift.Infra.NFlyweight;
using System;
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NTutorial
{
    public class SystemTutorial
    {
        [Flyweight("Client.SystemTutorial")]
        public class Flyweight : AFlyweight
        {
            public Integer Index;
            public Text Subject;
            public ConditionSub Condition;
            public Bool UseSkip;
            public Text ContentsName;

            /// <summary>
            /// Stays None until the page table's link pass parses Subject. A Subject text matching
            /// no member makes Enum.Parse throw, which that pass reports as a validation failure.
            /// </summary>
            public ESubject eSubject = ESubject.None;

            public Flyweight()
            {
                this.Index = new Integer("Index", this);
                this.Subject = new Text("Subject", this);
                this.Condition = new ConditionSub("Condition", this);
                this.UseSkip = new Bool("UseSkip", this);
                this.ContentsName = new Text("ContentsName", this);

                // Each row begins discarded. The page link pass clears the flag only for a row
                // whose Index and Subject are not yet registered. Later duplicates stay discarded
                // and are skipped when subjects are parsed.
                this.Discard = true;

                // Keyed by page offset and filled only by the page table, which ignores a second
                // page with the same offset.
                this.PageTree = new Dictionary<int, SystemTutorialPage.Flyweight>();
            }

            public Dictionary<int, SystemTutorialPage.Flyweight> PageTree { get; private set; }
            /// <summary>
            /// Set by the page link pass to the page with the lowest offset; stays null for a
            /// tutorial with no pages.
            /// </summary>
            public SystemTutorialPage.Flyweight FirstPage { get; set; }
            public bool Discard { get; set; }

            /// <summary>
            /// Member names must match Subject text exactly, because Enum.Parse is called in its
            /// case-sensitive form.
            /// </summary>
            public enum ESubject
            {
                None,

                MiniDungeon,
                NetPyramid,
                DailyDungeon,
                MulungDojo,
                Jewel,
                Expedition,
                EliteDungeon,
                Pet,
                StarforceField,

                WorldMap,
                FeverBuff,
                Friend,
                Ranking,
                AutoHunt,
                Auction,
                QuestDungeon,
                DutyDaily,
                DutySerial,
            }

            public class ConditionSub : SubFlyweight
            {
                public Integer Level;

                public ConditionSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {

                    this.Level = new Integer("Level", this);
                    // A row without a Level column gets level 1.
                    this.Level.SetDefault(1);
                }
            }

            public class CategorySub : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Text Code;
                public Text GroupCode;

                public CategorySub(string name, Swift.Infra.NFlyweight.AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.Code = new Text("Code", this);
                    this.GroupCode = new Text("GroupCode", this);
                }
            }
        }

        class Extend : IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(AFlyweight aflyweight, Dictionary<string, string> row)
            {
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
            public Static()
                : base(new Extend())
            {
            }

            static Static instance = null;
            public static Static Instance
            {
                get
                {
                    if (instance == null)
                    {
                        instance = new Static();
                    }

                    return instance;
                }
            }
        }
    }
}
