/*
 * Defines the "Client.DamageSkin" table, whose rows hold a code, a resource path, a width and the
 * position and width of an effect. The Extend hooks are all empty, so rows are used exactly as
 * loaded. The Static singleton is created when its type initializes. In its constructor it links
 * this table's container to the SetEffect table's container through Pair.
 */
using Logic.NTable.NFlyweight.NItem;
using Swift.Infra.NFlyweight;
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NItem
{
    public class DamageSkin
    {
        [Flyweight("Client.DamageSkin")]
        public class Flyweight : AFlyweight
        {
            public Code Code;

            /// <summary>
            /// 리소스 경로
            /// </summary>
            public Text Path;

            /// <summary>
            /// Width
            /// </summary>
            public Integer Width;

            /// <summary>
            /// Effect X Position
            /// </summary>
            public Integer EffectX;


            /// <summary>
            /// Effect Y Position
            /// </summary>
            public Integer EffectY;


            /// <summary>
            /// Effect Width
            /// </summary>
            public Integer EffectWidth;

            /// <summary>
            /// Binds each column by name to this flyweight. No defaults are set, unlike the other
            /// item tables.
            /// </summary>
            public Flyweight()
            {
                Code = new Code("Code", this);
                Path = new Text("Path", this);
                Width = new Integer("Width", this);
                EffectX = new Integer("EffectX", this);
                EffectY = new Integer("EffectY", this);
                EffectWidth = new Integer("EffectWidth", this);
            }
        }


        private class Extend : IExtend
        {
            public Extend()
            {
            }

            /// <summary>
            /// Nothing is derived from the row, so the loaded columns are the whole record.
            /// </summary>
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
                // Sets the container's Pair to SetEffect's container while this singleton is being
                // built, which reads SetEffect.Static.Instance at that point.
                Container.Pair = SetEffect.Static.Instance.Container;
            }

            private static Static instance = new Static();
            public static Static Instance { get { return instance; } }
        }
    }
}
