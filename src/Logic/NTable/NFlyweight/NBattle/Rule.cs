/*
 * Defines the Rule table. Each row has a code and a list of elements, and each element's Type is a
 * strategy name checked against TypeRegister. The Static singleton fills that register with
 * "Tribe" and "Chaotic" when it is built. It gives the facade an Extend whose load, link and
 * validate hooks do nothing.
 */
using System;
using UnityEngine;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using Infra = Swift.Infra;

namespace Logic.NTable.NFlyweight.NBattle
{
    public class Rule
    {
        [Flyweight("Rule")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Elements<TElement> Element;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Element = new Elements<TElement>("Element", this);
            }

            public class TElement : Infra.NFlyweight.AElement
            {
                public StrategyRef Type;

                public TElement()
                {
                    // Building an element reads Static.Instance, so the Static singleton and its
                    // register are created before the first element's Type is set up.
                    Type = new StrategyRef("Type", this, Static.Instance.TypeRegister);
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
            public Register TypeRegister = new Register();

            public Static()
                : base(new Extend())
            {
                // These two names are the only values TypeRegister holds, so an element's Type is
                // checked against just "Tribe" and "Chaotic".
                TypeRegister.Regist("Tribe");
                TypeRegister.Regist("Chaotic");
            }

            private static Static instance = new Static();
            public static Static Instance { get { return instance; } }
        }
    }
}
