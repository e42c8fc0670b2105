/*
 * Holds the item flyweight worn as a pet suit, treating an item index of 0 as no suit both when
 * reading and when writing XML.
 */
using System;
using System.Xml;

namespace Logic.NFeature.NProperty
{
    public class PetSuit
    {
        public PetSuit()
        {
        }

        public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight { get; set; }

        public void DeserializeEnter(Swift.Infra.IO.AReader reader)
        {
            bool result;
            UInt16 itemIndex;
            result = reader.Read(out itemIndex);
            Logic.NSystem.Static.Trace.Assert(result, string.Empty);

            if (itemIndex == 0)
            {
                ItemFlyweight = null;
                return;
            }
            ItemFlyweight = NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);
            // An unknown non-zero index reports a trace failure and leaves ItemFlyweight null, the
            // same state as no suit.
            if (ItemFlyweight == null)
            {
                Logic.NSystem.Static.Trace.Fail("Wrong ItemIndex : " + itemIndex);
            }
        }
        public void Serialize(XmlWriter xmlWriter)
        {
            using (XmlFormatter xmlFormatter = new XmlFormatter(xmlWriter, this))
            {
                // A null flyweight writes 0, the index DeserializeEnter treats as empty.
                UInt16 itemIndex = 0;
                if (ItemFlyweight != null)
                    itemIndex = ItemFlyweight.Index;

                xmlFormatter.Write("ItemIndex", itemIndex);
            }
        }
    }
}
