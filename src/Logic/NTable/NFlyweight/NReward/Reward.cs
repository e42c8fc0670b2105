/*
 * Declares the Reward table row, holding a code, an index, a Message text and a nested Reward
 * sub-flyweight. A single Static Facade instance serves these rows, and its Extend hooks are all
 * empty.
 */
using System;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;

namespace Logic.NTable.NFlyweight.NReward
{
  public class Reward
  {
  		[Flyweight("Reward")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;
            public Text Message;
            public NSubFlyweight.Reward.Flyweight Reward;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                // The nested Reward block is bound to this row under the name Reward, in the same
                // way as the plain fields.
                Reward = new NSubFlyweight.Reward.Flyweight("Reward", this);
                Message = new Text("Message", this);
                // Message is the only field in this row given a default value.
                Message.SetDefault(string.Empty);
            }
        }

        class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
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
            { }
            /// <summary>
            /// Created once at type initialization and shared through Instance.
            /// </summary>
            private static Static instance = new Static();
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
