/*
 * Defines buff booster rows, each with an index, a code reference to a battle Buff row and an
 * integer cost. It also defines a binary form that keeps the buff as a ushort index and resolves
 * it lazily from the Buff binary container. The eagerly created Static singleton registers the
 * Extend hooks, a binary container and the Serializer.
 */
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using Swift.Infra.NSheet;
namespace Logic.NTable.NFlyweight.NMiniDungeon
{
    public class BuffBooster
    {
        #region Flyweight
        [Flyweight("BuffBooster")]
        public class Flyweight : AFlyweight
        {
            public Index Index;
            public CodeRef<NBattle.Buff.Flyweight> BuffCode;
            public Integer Cost;

            public Flyweight()
            {
                this.Index = new Index ("Index", this);
                this.BuffCode = new CodeRef<NBattle.Buff.Flyweight> ("BuffCode", this);
                this.Cost = new Integer ("Cost", this);
            }
        }
        #endregion

        #region Binary
        public class BinaryFlyweight
        {
            public object pair;
            public ushort Index;
            public ushort buffIndex;
            NBattle.Buff.BinaryFlyweight buffCode;
            public int Cost;

            /// <summary>
            /// Looks up the Buff binary row by buffIndex on first access and caches it. A null
            /// result is not cached, so the lookup runs again on the next access.
            /// </summary>
            public NBattle.Buff.BinaryFlyweight BuffCode {
                get{ 
                    if (buffCode == null) {
                        buffCode = NBattle.Buff.Static.Instance.BinaryContainer.SearchIndex (buffIndex);
                        return buffCode;
                    }
                    return buffCode;
                } 
            }

            /// <summary>
            /// Record layout is the ushort buff index, written as 0 when the buff reference is
            /// null, followed by the int cost; the row's own Index is not part of the record.
            /// </summary>
            public static void Serialize(Flyweight flyweight, AWriter writer)
            {
                ushort buff_Code = (flyweight.BuffCode.Flyweight == null) ? (ushort)0 : (ushort)flyweight.BuffCode.Flyweight.Index.Value;
                int cost = flyweight.Cost.Value;

				writer.Write(buff_Code);
				writer.Write(cost);
            }

            /// <summary>
            /// Reads the fields in the order Serialize wrote them. Only the buff index is stored
            /// here; BuffCode resolves it into a row later.
            /// </summary>
            public static void Deserialize(BinaryFlyweight flyweight, AReader reader)
            {
                ushort buff_Code;
                int cost;

				reader.Read(out buff_Code);
				reader.Read(out cost);

                flyweight.buffIndex = buff_Code;
                flyweight.Cost = cost;
            }
        }
        #endregion

        #region Serializer
        public class Serializer : ISerializer
        {
            public void Serialize(AWriter writer)
            {
                
            }

            public void Deserialize(AReader reader)
            {
                
            }

            public void Link()
            {
            }

            public void Validate()
            {

            }
        }
        #endregion

        #region Extend
        class Extend : IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }
        #endregion

        #region Static
        public class Static : Facade<Flyweight>
        {
            public Static() : base(new Extend())
            {
                this.BinaryContainer = new BinaryContainer<BinaryFlyweight>();
                this.SetSerializer(new Serializer());
            }

            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }
        }
        #endregion
    }
}
