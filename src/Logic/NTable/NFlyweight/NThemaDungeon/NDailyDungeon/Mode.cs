/*
 * Defines the daily dungeon mode table that DailyDungeon.ModeElement refers to by code. Each row
 * holds level bounds, a recommended combat value, text keys, and a jewel item code. The Jewel
 * property resolves that code lazily through the Item table's BinaryContainer. The Extend hooks
 * are all empty, and Static is the singleton facade.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;

namespace Logic.NTable.NFlyweight.NThemaDungeon.NDailyDungeon
{
    public class Mode
    {
        [Flyweight("DailyDungeonMode")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Integer MinLevel;
            public Integer MaxLevel;

            public Integer RecommendCombat;

            /// <summary>
            /// The code reference is public, while the resolved item is cached in jewel through the
            /// Jewel property.
            /// </summary>
            public CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight> JewelCode;
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight jewel;
            public Text JewelNameLanguage;
            public Text JewelOptionLanguage;
            public Text BootyLanguage;

            public Flyweight() : base()
            {
                Code = new Code("Code", this);
                this.MinLevel = new Integer("MinLevel", this);
                this.MaxLevel = new Integer("MaxLevel", this);
                this.RecommendCombat = new Integer("RecommendCombat", this);
                this.JewelCode = new CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>("JewelCode", this);
                JewelNameLanguage = new Text("JewelNameLanguage", this);
                this.JewelOptionLanguage = new Text("JewelOptionLanguage", this);
                this.BootyLanguage = new Text("BootyLanguage", this);
            }

            /// <summary>
            /// Searches with JewelCode.Value on first read and caches a non-null result. A null
            /// result is searched again on the next read.
            /// </summary>
            public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Jewel
            {
                get
                {
                    if (jewel == null)
                    {
                        jewel = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(JewelCode.Value);
                    }

                    return jewel;
                }
            } 
        }



        /// <summary>
        /// The load, link and validate hooks do nothing for this table.
        /// </summary>
        class Extend : IExtend
        {
            public Extend() : base()
            {

            }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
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
