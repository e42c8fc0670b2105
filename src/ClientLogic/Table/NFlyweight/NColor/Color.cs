/*
 * Describes a table of colors in which each row has a code and four channel integers (R, G, B, A)
 * limited to 0–255. After a row loads, Extend converts those channels into a UnityEngine.Color
 * with components from 0 to 1. The Static facade is created on first access and passes the Extend
 * hooks to its base.
 */
using Swift.Infra.NFlyweight;

using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NColor
{
    public class Color
    {
        public Color() { }

        [Flyweight("Client.Color")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Integer R, G, B, A;

            // Extends
            public UnityEngine.Color Color;

            public Flyweight()
            {
                Code = new Code("Code", this);
                R = new Integer("R", this);
                G = new Integer("G", this);
                B = new Integer("B", this);
                A = new Integer("A", this);

                // Sets the allowed range for every channel to 0–255, which is the range the
                // division by 255f below maps onto 0–1.
                R.SetMin(0);
                R.SetMax(255);
                G.SetMin(0);
                G.SetMax(255);
                B.SetMin(0);
                B.SetMax(255);
                A.SetMin(0);
                A.SetMax(255);
            }
        }

        class Extend : IExtend
        {
            public Extend() { }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                var self = flyweight as Flyweight;
                
                // Dividing by 255f gives float components. For example, R=255 gives 1.0, R=128
                // gives about 0.502 and A=0 gives 0, which is fully transparent.
                self.Color = new UnityEngine.Color(
                    (self.R.Value / 255f),
                    (self.G.Value / 255f),
                    (self.B.Value / 255f),
                    (self.A.Value / 255f)
                );
            }
            public void OnAfterLink() { }
            public void OnAfterValidate() { }
        }

        public class Static : Facade<Flyweight>
        {
            public Static() : base(new Extend()) { }

            static Static instance = null;
            public static Static Instance
            {
                get
                {
                    // The singleton is created on first access to Instance, not when the type
                    // loads.
                    if (instance == null) instance = new Static();
                    return instance;
                }
            }
        }
    }
}
