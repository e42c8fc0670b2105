/*
 * Defines the Tribe table, where each row has a code and a list of Enemy elements. Each element
 * refers to a Tribe row by code, so tribes are linked to one another within the same table. The
 * Static singleton supplies an Extend whose hooks do nothing.
 */
using UnityEngine;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using Infra = Swift.Infra;

namespace Logic.NTable.NFlyweight.NBattle
{
    public class Tribe
    {
        [Flyweight("Tribe")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Elements<EnemyElement> Enemy;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Enemy = new Elements<EnemyElement>("Enemy", this);
            }

            public class EnemyElement : Infra.NFlyweight.AElement
            {
                public CodeRef<Tribe.Flyweight> Tribe;

                public EnemyElement()
                {
                    // Here Flyweight means Tribe.Flyweight, the enclosing type, so the reference
                    // points back into this same table.
                    Tribe = new CodeRef<Flyweight>("Tribe", this);
                }
            }
        }

        private class Extend : IExtend
        {
            public Extend() { }

            public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) { }

            public void OnAfterLink() { }

            public void OnAfterValidate() { }
        }

        public class Static : Infra.NFlyweight.Facade<Flyweight>
        {
            public Static()
                : base(new Extend())
            {
            }

            private static Static instance = new Static();
            public static Static Instance { get { return instance; } }
        }
    }
}
