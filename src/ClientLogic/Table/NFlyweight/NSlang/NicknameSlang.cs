/*
 * Loads rows of the "Client.NicknameSlang" sheet and feeds their Slang text into a nickname
 * vocabulary owned by the singleton facade. The Serializer writes the Slang value of each loaded
 * row as one string. Deserialize reads strings back until the reader reports no more, and inserts
 * each one, lowercased, as a blacklist entry. The Extend hooks do nothing, so in this file the
 * vocabulary is filled only through Deserialize.
 */
using Swift.Infra.NFlyweight;
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NSlang
{
    public class NicknameSlang
    {
        [Flyweight("Client.NicknameSlang")]
        public class Flyweight : AFlyweight
        {
            public Index Index;
            public Text Slang;

            public Flyweight()
            {
                this.Index = new Index("Index", this);
                this.Slang = new Text ("Slang", this);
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
        
        public class Serializer : Swift.Infra.NSheet.ISerializer
        {
            public Serializer()
            {
            }

            public void Serialize(Swift.Infra.IO.AWriter writer)
            {
                // Writes one string per loaded row, in container order, with no count in front;
                // Deserialize instead stops when Read returns false.
                foreach (AFlyweight iter in Static.Instance.Container)
                {
                    Flyweight flyweight = iter as Flyweight;
                    string blackList = flyweight.Slang.Value;
                    writer.Write<string>(blackList);
                }
            }
            
            public void Deserialize(Swift.Infra.IO.AReader reader)
            {
                string blackList;
                while (reader.Read(out blackList))
                {
                    // Lowercasing here means the blacklist receives only lowercase forms, so "AbC"
                    // in the sheet is inserted as "abc"; the false argument is passed through
                    // unchanged.
                    Static.Instance.Vocabulary.InsertBlackList(blackList.ToLower(), false);
                }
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
            /// <summary>
            /// Created eagerly when the type initializes, unlike the lazy getters of the other
            /// tables here, so the vocabulary and Serializer exist as soon as the class is touched.
            /// </summary>
            private static Static instance = new Static();
            
            private Swift.Infra.NLanguage.NicknameVocabulary vocabulary;

            public Static()
                : base(new Extend())
            {
                vocabulary = new Swift.Infra.NLanguage.NicknameVocabulary();
                // Binding the Serializer to this facade means Serialize walks this instance's
                // container and Deserialize fills this instance's vocabulary.
                this.SetSerializer(new Serializer());
            }

            public static Static Instance
            {
                get { return instance; }
            }

            public Swift.Infra.NLanguage.NicknameVocabulary Vocabulary
            {
                get { return vocabulary; }
            }
        }
    }
}
