/*
 * Defines the JewelColor flyweight. Each entry has a code, an index and a free-text Color column,
 * plus an EJewelColor value that is taken from the code instead of being created as a named
 * column. The Extend handed to the Static singleton facade sets that value in OnAfterLoad by
 * comparing the code with the five enum names, and it raises a critical load failure for any other
 * code.
 */
namespace Logic.NTable.NFlyweight.NItem
{
    public class JewelColor
    {
        [Swift.Infra.NFlyweight.Flyweight("JewelColor")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Index Index;
            /// <summary>
            /// This is a plain enum field with no column name, unlike Code and Index. Only
            /// Extend.OnAfterLoad sets it, so it holds Red, the zero value, until that hook has
            /// run.
            /// </summary>
            public EJewelColor eJewelColor;

            public Swift.Infra.NFlyweight.Text Color;

            public enum EJewelColor
            {
                Red = 0,
                Blue = 1,
                Green = 2,
                Yellow = 3,
                Purple = 4
            }

            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                Color = new Swift.Infra.NFlyweight.Text("Color", this);
            }
        }
        class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend() { }

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
                Flyweight instance = (Flyweight)flyweight;

                // Equals is an exact, case-sensitive match, so a code of "red" does not select Red
                // and falls through to the failure branch.
                if (instance.Code.Value.Equals("Red"))
                {
                    instance.eJewelColor = Flyweight.EJewelColor.Red;
                }
                else if (instance.Code.Value.Equals("Blue"))
                {
                    instance.eJewelColor = Flyweight.EJewelColor.Blue;
                }
                else if (instance.Code.Value.Equals("Green"))
                {
                    instance.eJewelColor = Flyweight.EJewelColor.Green;
                }
                else if (instance.Code.Value.Equals("Yellow"))
                {
                    instance.eJewelColor = Flyweight.EJewelColor.Yellow;
                }
                else if (instance.Code.Value.Equals("Purple"))
                {
                    instance.eJewelColor = Flyweight.EJewelColor.Purple;
                }
                else
                {
                    // Reports the unknown code with an English and a Korean message, and leaves
                    // eJewelColor unchanged.
                    Swift.Infra.NSheet.Static.Error.CriticalLoadFail("JewelColor", "Not Exist JewelColor : " + instance.Code.Value, "존재하지 않는 JewelColor : " + instance.Code.Value);
                }
            }

            public void OnAfterLink() { }

            public void OnAfterValidate() { }
        }

        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            static Static instance = new Static();
            public static Static Instance
            {
                get { return instance; }
            }

            public Static() : base(new Extend()) { }
        }
    }
}
