/*
 * Declares the row shape of the "Client.AutoPlay" table: an index, an integer column and a text
 * column. It also supplies empty after-load, after-link and after-validate hooks and an eagerly
 * created facade singleton that Construct reads.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NAutoPlay
{
    public class AutoPlay
    {
        [Flyweight ("Client.AutoPlay")]
        public class Flyweight : AFlyweight
        {
            // Index
            public Index Index;

            // TimeLength
            public Integer TimeLength;

            // IconName
            public Text IconName;

            public
            Flyweight ()
            {
                Index = new Index ("Index", this);
                TimeLength = new Integer ("TimeLength", this);
                IconName = new Text ("IconName", this);

                // Only the two value columns get defaults, 0 and an empty string, while Index is
                // left without one.
                TimeLength.SetDefault (0);
                IconName.SetDefault (string.Empty);
            }
        }

        class Extend : IExtend
        {
            public void OnAfterLoad (AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            public void OnAfterLink ()
            {
            }

            public void OnAfterValidate ()
            {
            }
        }

        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Created by the static field initializer, so Instance never returns null.
            /// </summary>
            static Static instance = new Static ();
            public static Static Instance { get { return instance; } }
            public Static () : base (new Extend ()) {}
        }
    }
}
