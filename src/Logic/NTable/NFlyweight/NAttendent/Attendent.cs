/*
 * Declares the Attendent table, whose rows hold an index, a HotDay flag and a code reference into
 * the Reward table. Each column is bound by name in the Flyweight constructor. Extend leaves the
 * load, link and validate hooks empty. The single Static facade instance is created at type
 * initialization.
 */
using System.Collections.Generic;

using Swift.Infra.NSheet;
using Swift.Infra.NFlyweight;
using Logic.NTable.NFlyweight.NReward;

namespace Logic.NTable.NFlyweight.NAttendent
{
    public class Attendent
    {      
        [Flyweight("Attendent")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public Index Index;
            public Bool HotDay;
            public CodeRef<Reward.Flyweight> Reward;

            public Flyweight()
            {
                // Each column object takes its sheet column name and this flyweight as its owner;
                // the names must match the sheet headers.
                this.Index = new Index("Index", this);
                this.HotDay = new Bool("HotDay", this);
                // Typed to Reward.Flyweight, so the Reward column refers to rows of the Reward
                // table by code.
                this.Reward = new CodeRef<Reward.Flyweight>("Reward", this);
            }
        }
        
        public class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, Dictionary<string, string> row)
            {
 
            }

            public void OnAfterLink()
            {
                
            }

            public void OnAfterValidate()
            {
                
            }
        }
        public class Static : Swift.Infra.NFlyweight.Facade<Attendent.Flyweight>
        {
            /// <summary>
            /// Created when the type is first used; the facade takes an Extend whose hooks do
            /// nothing.
            /// </summary>
            static Attendent.Static instance = new Static();
            public static Attendent.Static Instance { get { return instance; } }

            public Static()
                : base(new Extend())
            {
            }            
        }
    }
}
