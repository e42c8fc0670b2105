/*
 * Defines the reward table: each row holds a list of reward entries, each pairing an item code
 * with a RatePermill integer. Extend's hooks are empty, so no check in this file relates the rates
 * to each other or limits their range. Static is the singleton facade.
 */
using System;
using System.Collections.Generic;

using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;

namespace Logic.NTable.NFlyweight.NThemaDungeon.NNetPyramid
{
    public class NetPyramidRewardItem
    {
        /// <summary>
        /// One reward entry. Its item code is exposed as the public CodeRef, with no lazy item
        /// cache like the other tables have.
        /// </summary>
        public class RewardData : AElement
        {
            public CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight> ItemCode;
            public Integer RatePermill;

            public RewardData() : base()
            {
                ItemCode = new CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>("ItemCode", this);
                RatePermill = new Integer("RatePermill", this);
            }
        }

        [Flyweight("NetPyramidRewardItem")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;


            /// <summary>
            /// The list is bound to the "Reward" name. Entries stay in list order, with no index
            /// built over them.
            /// </summary>
            public Elements<RewardData> Reward;

            public Flyweight() : base()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);

                Reward = new Elements<RewardData>("Reward", this);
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
