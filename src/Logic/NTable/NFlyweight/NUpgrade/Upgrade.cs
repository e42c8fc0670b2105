/*
 * Defines the Upgrade table keyed by code, plus a binary node that groups the default and
 * additional rows of one upgrade by level. Each sheet row takes a handle index from a static
 * counter when it is constructed, and Default's serializer writes that index in place of the code.
 * This table's own Serializer does nothing. Its binary entries are created by handle index inside
 * Default's Deserialize.
 */
using System.Collections.Generic;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;

namespace Logic.NTable.NFlyweight.NUpgrade
{
    public class Upgrade
    {
        [Flyweight("Upgrade")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// Shared by all instances, so handle indices follow construction order: the first row
            /// built gets 1, the second gets 2. Being a ushort, the counter wraps to 0 after 65535.
            /// </summary>
            private static ushort s_handleIndex = 0;

            public ushort HandleIndex;
            public Text Code;

            public Flyweight()
            {
                Code = new Text("Code", this);
                
                s_handleIndex++;
                HandleIndex = s_handleIndex;
            }
        }
        
        private class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                var flyweightInstance = flyweight as Flyweight;
                // A row whose code is already in the container is not inserted again, so the first
                // row with a given code stays.
                if (Static.Instance.Container.Search(flyweightInstance.Code.Value) != null)
                {
                    return;
                }
                
                Static.Instance.Container.Insert(flyweightInstance.Code.Value, flyweight);
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }
        
        public class BinaryFlyweight
        {
            public ushort HandleIndex;
            /// <summary>
            /// Keyed by level; Default's Deserialize adds to it and Default's Link reads it to find
            /// the next level.
            /// </summary>
            public Dictionary<int, Default.BinaryFlyweight> DefaultTree = new Dictionary<int, Default.BinaryFlyweight>();
            public Dictionary<int, Additional.BinaryFlyweight> AdditionalTree = new Dictionary<int, Additional.BinaryFlyweight>();
        }
        
        public class Serializer : ISerializer
        {
            public void Serialize(AWriter writer)
            {
            }

            public void Deserialize(AReader reader)
            {
            }

            public void Link()
            {
            }

            public void Validate()
            {
            }
        }

        public class Static : Facade<Flyweight>
        {
            private static Static instance = new Static();

            public static Static Instance
            {
                get { return instance; }
            }

            public Dictionary<ushort, BinaryFlyweight> BinaryContainer { get; private set; }

            public Static() : base(new Extend())
            {
                BinaryContainer = new Dictionary<ushort, BinaryFlyweight>();
                SetSerializer(new Serializer());
            }
        }
    }
}
