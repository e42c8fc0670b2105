/*
 * Defines the eye item table: each row has a point value, an icon name, name and description text,
 * and a use message. Extend's hooks are empty, so rows keep their loaded values unchanged, and
 * Static is the singleton facade.
 */
using System;
using System.Collections.Generic;

using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;

namespace Logic.NTable.NFlyweight.NThemaDungeon.NNetPyramid
{
    public class EyeItem
    {

        [Flyweight("EyeItem")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;

            public Integer Point;
            public Text IconName;
            public Text NameLanguage;
            public Text DescLanguage;
            public Text UseMessage;

            public Flyweight() : base()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);

                Point = new Integer("Point", this);
                IconName = new Text("IconName", this);
                // Column names differ from the field names: NameLanguage reads "Name" and
                // DescLanguage reads "Description".
                NameLanguage = new Text("Name", this);
                DescLanguage = new Text("Description", this);
                UseMessage = new Text("UseMessage", this);

                // UseMessage is the only column given a default here, the empty string.
                UseMessage.SetDefault(string.Empty);
            }
        }



        /// <summary>
        /// The load, link and validate hooks do nothing for this table.
        /// </summary>
        class Extend : IExtend
        {
            public Extend() : base()
            {

            }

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

            }

            static Static instance = new Static();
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
