/*
 * Describes the "Client.HotTimeUI" sheet: each row has an index, an icon name, a language text and
 * an optional description text. The Extend hooks do nothing, so rows are used as loaded. The
 * facade is a lazily created singleton whose base constructor receives the hook object.
 */
using Swift.Infra.NFlyweight;
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NUI
{
    /// <summary>
    /// 젬상점에 사용되는 핫타임셀 정보
    /// </summary>
    public class HotTimeUI
    {
        [Flyweight("Client.HotTimeUI")]
        public class Flyweight : AFlyweight
        {
            public Index Index;
            public Text Icon;
            public Text Language;
            public Text DescLanguage;

            public Flyweight()
            {
                Index = new Index("Index", this);
                this.Icon = new Text("Icon", this);
                Language = new Text("Language", this);
                DescLanguage = new Text("DescLanguage", this);
                // A row without a DescLanguage column gets an empty string rather than no value.
                DescLanguage.SetDefault(string.Empty);
            }
        }
        
        class Extend : IExtend
        {
            public Extend()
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
            static Static instance = null;
            
            public Static()
                : base(new Extend())
            {
            }

            public static Static Instance
            {
                get
                {
                    if (instance == null)
                    {
                        instance = new Static();
                    }

                    return instance;
                }
            }
        }
    }
}
