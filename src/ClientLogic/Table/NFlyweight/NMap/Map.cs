/*
 * Defines the row shape for the "Client.Map" table. A Flyweight holds an Identity sub-group, and
 * that sub-group holds one Text field, Code. The Extend hook object has empty bodies, and a Static
 * facade is built around it.
 */
using Swift.Infra.NFlyweight;
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NMap
{
    public class Map
    {
        [Flyweight("Client.Map")]
        public class Flyweight : AFlyweight
        {
            public TIdentity Identity;

            public Flyweight()
            {
                // Each field object receives its column name and its owner, so Identity is handed
                // this flyweight as the owner it registers with.
                Identity = new TIdentity("Identity", this);
            }

            public class TIdentity : SubFlyweight
            {
                public Text Code;

                public TIdentity(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    // Code is given the TIdentity sub-flyweight as its owner, not the outer
                    // Flyweight.
                    Code = new Text("Code", this);
                }
            }
        }

        class Extend : IExtend
        {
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
            static Static instance = null;
            public static Static Instance
            {
                get
                {
                    // The facade is created lazily, on the first read of Instance, rather than
                    // when the type loads.
                    if (instance == null)
                    {
                        instance = new Static();
                    }
                    return instance;
                }
            }

            public Static()
                : base(new Extend())
            {
            }
        }
    }
}
