/*
 * Holds a table of chat slang words and feeds them into a ChattingVocabulary blacklist. Serializer
 * writes each row's Slang text as one string. Deserialize reads strings back until the reader
 * reports none, lowercasing each before InsertBlackList. The Static singleton creates the
 * vocabulary and registers the serializer, so reading fills the blacklist directly and builds no
 * rows.
 */
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using System.Collections.Generic;
using Swift.Infra.NLanguage;

namespace ClientLogic.Table.NFlyweight.NSlang
{
    public class ChattingSlnag
    {
        #region Serializer
        public class Serializer : ISerializer
        {
            public Serializer()
            {
            }

            /// <summary>
            /// Writes only the slang text of each row, one string per row in container order.
            /// </summary>
            public void Serialize(Swift.Infra.IO.AWriter writer)
            {
                foreach (AFlyweight item in Static.Instance.Container)
                {
                    var f = item as Flyweight;
                    
                    var slangText = f.Slang.Value;
                    
                    writer.Write(slangText);
                }

            }

            /// <summary>
            /// Lowercasing here makes every stored entry lowercase, whatever case was written.
            /// </summary>
            public void Deserialize(Swift.Infra.IO.AReader reader)
            {
                string str;
                while(reader.Read(out str))
                {
                    Static.Instance.Vocabulary.InsertBlackList(str.ToLower(),false);
                }
            }

            public void Link()
            {
            }

            public void Validate()
            {
            }
        }
        #endregion

        #region Flyweight
        [Flyweight("Client.ChattingSlnag")]
        public class Flyweight : AFlyweight
        {
            #region CONSTRUCTION

            public Flyweight()
            {
                this.Index = new Index("Index", this);
                this.Slang = new Text("Slang", this);
            }

            #endregion

            public Swift.Infra.NFlyweight.Index Index;
            public Swift.Infra.NFlyweight.Text Slang;
        }
        #endregion

        #region Link
        private class Extend : IExtend
        {

            public void OnAfterValidate()
            {
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }
        }
        #endregion

        #region Static
        public class Static : Facade<Flyweight>
        {
            #region SINGLETON
            private static Static instance = new Static();
            public static Static Instance
            {
                get
                {
                    return instance;
                }
            }
            #endregion

            #region CONSTRUCTION
            public Static()
                : base(new Extend())
            {
                // The vocabulary is created before the serializer is registered, because
                // Deserialize writes into it through Static.Instance.Vocabulary.
                vocabulary = new Swift.Infra.NLanguage.ChattingVocabulary();
                this.SetSerializer(new Serializer());
            }
            #endregion

            #region PROPERTY
            Swift.Infra.NLanguage.ChattingVocabulary vocabulary;
            public Swift.Infra.NLanguage.ChattingVocabulary Vocabulary
            {
                get
                {
                    return this.vocabulary;
                }
            }
            #endregion
        }
        #endregion

    }
}
