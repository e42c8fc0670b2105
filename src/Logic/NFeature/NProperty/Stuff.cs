/*
 * Holds one owned thing: money, gold leaf, an item, or an item with a period. DeserializeEnter
 * reads two agent handles and a type byte, then only the payload that type carries, and resolves
 * item and period indices through the static flyweight tables. Serialize writes the same fields to
 * XML and again chooses the payload by type. Type is kept as a raw byte, and the EType values line
 * up with the numeric codes the reader checks.
 */
namespace Logic.NFeature.NProperty
{
    using static Logic.NSystem.Static;
    using Logic.NTable.NFlyweight.NItem;
    using Swift.Infra.IO;
    using System.Xml;
    /// <summary>
    /// struct Stuff.
    /// </summary>
    public class Stuff
    {
        /// <summary>
        /// Declared order gives Nodefine 0, Money 1, Item 2, GoldLeaf 3 and PeriodItem 4. These are
        /// the same numbers DeserializeEnter tests as literals and Serialize compares after casting
        /// to byte.
        /// </summary>
        public enum EType
        {
            Nodefine,
            Money,
            Item,
            GoldLeaf,
            PeriodItem,
        }

        /// <summary>Gets or sets the type of the owner agent.</summary>
        /// <value>The type of the owner agent.</value>
        public uint OwnerAgentHandle { get; set; }

        /// <summary>Gets or sets from agent handle.</summary>
        /// <value>From agent handle.</value>
        public uint FromAgentHandle { get; set; }

        /// <summary>Gets or sets the type.</summary>
        /// <value>The type.</value>
        /// <remarks>Type: 1.Money, 2.Item, 3.GoldLeaf, 4.PeriodItem</remarks>
        public byte Type { get; set; }

        /// <summary>Gets or sets the gold.</summary>
        /// <value>The gold.</value>
        public int MoneyValue { get; set; }

        /// <summary>Gets or sets the gold leaf value.</summary>
        public int GoldLeafValue { get; set; }

        /// <summary>Gets or sets the item.</summary>
        /// <value>The item.</value>
        public NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight { get; set; }

        /// <summary>
        /// Set only when the type byte is 4. For any other type it keeps whatever value it held
        /// before.
        /// </summary>
        public Period.Flyweight periodFlyweight { get; set; }

        /// <summary>
        /// DeserializeEnter does not fill the FromPosition and FromHeight values and Serialize does
        /// not write them, so they are set from outside this class.
        /// </summary>
        public float FromPositionX { get; set; }

        public float FromPositionY { get; set; }

        public float FromPositionZ { get; set; }

        public float FromHeight { get; set; }


        /// <summary>
        /// Reads the owner handle, the source handle and the type byte in that order, then a
        /// payload chosen by type. Type 1 reads an int money value, 3 an int gold leaf value, 2 a
        /// short item index, and 4 a short item index followed by a short period index. Any other
        /// type reads nothing more, so the stream position depends on the type byte.
        /// </summary>
        public void DeserializeEnter( AReader reader )
        {
            bool result;

            uint ownerAgentHandle;
            uint fromAgentHandle;
            byte type;

            // Locals start at zero, and the matching properties are assigned only inside the
            // branch for their type, so payload fields of other types are never overwritten here.
            int moneyValue = 0;
            int goldLeafValue = 0;
            short itemIndex = 0;
            short periodIndex = 0;

            result = reader.Read( out ownerAgentHandle );
            Trace.Assert( true == result, string.Empty );

            result = reader.Read( out fromAgentHandle );
            Trace.Assert( true == result, string.Empty );

            result = reader.Read( out type );
            Trace.Assert( true == result, string.Empty );

            if ( 1 == type )
            {
                result = reader.Read( out moneyValue );
                Trace.Assert( true == result, string.Empty );

                this.MoneyValue = moneyValue;
            }
            if ( 3 == type )
            {
                result = reader.Read( out goldLeafValue );
                Trace.Assert( true == result, string.Empty );

                this.GoldLeafValue = goldLeafValue;
            }
            if ( 2 == type )
            {
                result = reader.Read( out itemIndex );
                Trace.Assert( true == result, string.Empty );

                // The short index is widened to int for the binary item table lookup. Types 2 and
                // 4 share this lookup, so both leave ItemFlyweight set.
                this.ItemFlyweight = NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex( ( int ) itemIndex );
                if ( null == this.ItemFlyweight )
                    Trace.Fail( "Wrong ItemIndex : " + itemIndex );
            }
            if ( 4 == type )
            {
                result = reader.Read( out itemIndex );
                result = reader.Read( out periodIndex );
                Trace.Assert( true == result, string.Empty );

                this.ItemFlyweight = NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex( ( int ) itemIndex );
                if ( null == this.ItemFlyweight )
                    Trace.Fail( "Wrong ItemIndex : " + itemIndex );

                this.periodFlyweight = NTable.NFlyweight.NItem.Period.Static.Instance.Container.SearchIndex( periodIndex );
                if ( null == this.periodFlyweight )
                    Trace.Fail( "Wrong PeriodIndex : " + periodIndex );
            }

            // Handles and type are assigned only after the whole payload has been read.
            this.OwnerAgentHandle = ownerAgentHandle;
            this.FromAgentHandle = fromAgentHandle;
            this.Type = type;
        }

        /// <summary>
        /// Always writes the handles and the type, then the payload for the stored type. For Item
        /// and PeriodItem the flyweights are dereferenced for their Index, so they must be non-null
        /// when Serialize runs.
        /// </summary>
        public void Serialize( System.Xml.XmlWriter xmlWriter )
        {
            using ( XmlFormatter root = new XmlFormatter( xmlWriter, this ) )
            {

                root.Write( "OwnerAgentHandle", this.OwnerAgentHandle );
                root.Write( "FromAgentHandle", this.FromAgentHandle );
                root.Write( "Type", this.Type );

                if ( this.Type == (byte)EType.Money )
                {
                    root.Write( "MoneyValue", this.MoneyValue );
                }
                if ( this.Type == (byte)EType.GoldLeaf )
                {
                    root.Write( "GoldLeafValue", this.GoldLeafValue );
                }
                if ( this.Type == (byte)EType.Item )
                {
                    root.Write( "ItemIndex", this.ItemFlyweight.Index );
                }
                if ( this.Type == (byte)EType.PeriodItem )
                {
                    root.Write( "ItemIndex", this.ItemFlyweight.Index );
                    root.Write( "PeriodIndex", this.periodFlyweight.Index.Value );
                }
            }
        }
    }
}// namespace Logic
