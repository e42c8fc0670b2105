/*
 * Holds one item instance: its number, table flyweight, bind state, owner, counter and a suit-move
 * flag. It is built either from a bare table index or from a stream that supplies every field.
 */
using System;
using System.Text;
using Swift;
using Swift.Infra;
using Swift.Infra.IO;
using Logic.NTable.NFlyweight.NItem;

namespace Logic.NFeature.NItem
{
    public class Base
    {
        UInt64 itemNo;
        NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight;
        EBind bind;
        Int64 ownerNo;
        int karmaScissorsCount;

        bool isMoveFromSuit;

        /// <summary>
        /// Only the flyweight is set. The item number, owner and counter stay zero, and bind stays
        /// None.
        /// </summary>
        public Base(UInt16 itemIndex)
        {
            this.flyweight = NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);
        }

        /// <summary>
        /// Reads item number, table index, bind as an int, owner number and counter in that order.
        /// </summary>
        public Base(AReader reader)
        {
            bool read;
            read = reader.Read(out itemNo);
            UInt16 itemIndex;
            read = reader.Read(out itemIndex);
            int bind;
            read = reader.Read(out bind);
            read = reader.Read(out ownerNo);
            read = reader.Read(out karmaScissorsCount);
            this.bind = (EBind)bind;
            // Only the result of the last read is asserted.
            Trace.Assert(true == read);

            this.flyweight = NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);
            // An unknown index is logged, and the flyweight is left null.
            if (null == flyweight)
                Trace.WriteLine("Item" + new StringBuilder().AppendFormat("Wrong Item flyweight Index : {0}", itemIndex).ToString());
        }

        public UInt64 ItemNo { get { return itemNo; } }
        public NTable.NFlyweight.NItem.Item.BinaryFlyweight Flyweight { get { return flyweight; } }
        public Int64 OwnerNo { get { return ownerNo; } set { ownerNo = value; } }
        public int KarmaScissorsCount { get { return karmaScissorsCount; } set { karmaScissorsCount = value; } }

        public bool IsMoveFromSuit { get { return isMoveFromSuit; } set { isMoveFromSuit = value; } }

        public EBind Bind { get { return bind; } set { bind = value; } }
        /// <summary>
        /// True only for Bind. Trade and TradeForStorage count as not bound.
        /// </summary>
        public bool IsBind { get { return (EBind.Bind == bind ? true : false); } }

        public enum EBind
        {
            None,
            Bind,
            Trade,
            TradeForStorage
        }
    }

}
