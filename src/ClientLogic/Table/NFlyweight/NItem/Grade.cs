/*
 * Defines the "Client.Grade" table of item grades. Each row has a code, a reference into the Color
 * table, a language key, several icon names, a set-item button name, and front and back drop
 * effect integers. After a row loads, OnAfterLoad turns the Code text into the Type enum and
 * reports a critical load failure for any code it does not recognize. Static is a singleton facade
 * created when its type initializes.
 */
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NColor;

namespace ClientLogic.Table.NFlyweight.NItem
{
    public class Grade
    {
        [Flyweight("Client.Grade")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// None is the enum's default value and no code maps to it, so a row keeps None until
            /// OnAfterLoad assigns a grade.
            /// </summary>
            public enum Type
            {
                None,
                Normal,
                Rare,
                Epic,
                Unique ,
                Legendary
            }

            public Code Code;

            /// <summary>
            /// 색상 참조
            /// </summary>
            public CodeRef<Color.Flyweight> ColorRef;

            /// <summary>
            /// Language
            /// </summary>
            public Text Language;

            /// <summary>
            /// Text
            /// </summary>
            public Text IconName;

            public Text GachaIconName;
            public Text GachaIconName02;

            public Text SetItemButtonName;

            /// <summary>
            /// Drop Front Effect
            /// </summary>
            public Integer DropFrontEffect;

            /// <summary>
            /// Drop Back Effect
            /// </summary>
            public Integer DropBackEffect;


            /// <summary>
            /// Derived from Code in OnAfterLoad, not read as a column.
            /// </summary>
            public Type type;

            public Flyweight()
            {
                Code = new Code("Code", this);
                // The column is named "Color" even though the field is ColorRef.
                ColorRef = new CodeRef<Color.Flyweight>("Color", this);
                Language = new Text("Language", this);
                IconName = new Text("IconName", this);
                GachaIconName = new Text("GachaIconName", this);
                GachaIconName02 = new Text("GachaIconName02", this);

                SetItemButtonName = new Text("SetItemButtonName", this);

                DropFrontEffect = new Integer("DropFrontEffect", this);

                DropBackEffect = new Integer("DropBackEffect", this);

                // Gives IconName a fallback of "item_color_box01". The drop effects fall back to
                // 0.
                IconName.SetDefault("item_color_box01");

                DropFrontEffect.SetDefault(0);

                DropBackEffect.SetDefault(0);
            }
        }


        private class Extend : IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                var item = flyweight as Flyweight;

                // Code must match one of the five grade names exactly. "None" or any other text
                // falls through to the failure branch.
                if (item.Code.Value.Equals("Normal"))
                {
                    item.type = Flyweight.Type.Normal;
                }
                else if (item.Code.Value.Equals("Rare"))
                {
                    item.type = Flyweight.Type.Rare;
                }
                else if (item.Code.Value.Equals("Epic"))
                {
                    item.type = Flyweight.Type.Epic;
                }
                else if (item.Code.Value.Equals("Unique"))
                {
                    item.type = Flyweight.Type.Unique;
                }
                else if (item.Code.Value.Equals("Legendary"))
                {
                    item.type = Flyweight.Type.Legendary;
                }
                else
                {
                    // Reports the unknown code with an English and a Korean message. If execution
                    // carries on past this call, the row's type stays None.
                    Swift.Infra.NSheet.Static.Error.CriticalLoadFail("Code", "Not Exist Code : " + item.Code.Value, "존재하지 않는 Code : " + item.Code.Value);
                }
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

            }

            private static Static instance = new Static();
            public static Static Instance { get { return instance; } }
        }

    }
}
