/*
 * Holds one item as a required base feature plus an optional period and one of three kinds: pet,
 * equip or normal. The stream constructor lets the base's table entry choose the kind. Serialize
 * writes the identifiers and the stack count, plus pet details when a pet feature exists.
 */
namespace Logic.NFeature
{
	public class Item
	{
		public NItem.Base Base
		{
			get { return baseFeature; }
		}
		public NItem.Pet Pet
		{
			get { return petFeature; }
		}
        public NItem.Period Period
        {
            get
            {
                return periodFeature;
            }
            set
            {
                periodFeature = value;
            }
        }
        public NItem.Normal Normal
		{
			get { return normalFeature; }
		}
		public NItem.Equip	Equip
		{
			get { return equipFeature; }
		}
		public bool IsNew { get; set; }
		/// <summary>
		/// Base is read first, and its flyweight picks one branch: pet, equip, or normal. Every
		/// branch reads Period before its own feature. Any exception is passed on to the caller
		/// rather than leaving a partly read item.
		/// </summary>
		public Item(Swift.Infra.IO.AReader reader)
		{
			try
			{
				baseFeature = new NItem.Base(reader);

				if (false == baseFeature.Flyweight.Pet.Null)
				{
					periodFeature = new NItem.Period(reader);
					petFeature = new NItem.Pet(reader);
				}
				else if (false == baseFeature.Flyweight.Equip.Null)
				{
                    periodFeature = new NItem.Period(reader);
                    equipFeature = new NItem.Equip(reader, baseFeature.Flyweight);
				}					
				else
				{
					periodFeature = new NItem.Period(reader);
					normalFeature = new NItem.Normal(reader);
				}					
			}
			catch
			{
				throw;
			}

		}
		/// <summary>
		/// Only the base is built, so Pet, Equip, Normal and Period stay null until Period is
		/// assigned, and GetStackCount returns 1.
		/// </summary>
		public Item(ushort itemIndex)
		{
			baseFeature = new NItem.Base(itemIndex);
		}

		public void				Serialize(System.Xml.XmlWriter xmlWriter)
		{
			using (var formatter = new Logic.XmlFormatter(xmlWriter, this))
			{
				formatter.Write("item_no", baseFeature.ItemNo);
				formatter.Write("index", baseFeature.Flyweight.Index);
				formatter.Write("code", baseFeature.Flyweight.Code);
				formatter.Write("stack_count", Item.GetStackCount(this));

				if (null != petFeature)
				{
					petFeature.Serialize(xmlWriter);
				}
				if (null != equipFeature)
				{
				}
				if (null != normalFeature)
				{
				}
			}					
		}
		/// <summary>
		/// Only a normal feature carries a stack count. Pet, equip and index-only items report 1; a
		/// normal item with StackCount 20 reports 20.
		/// </summary>
		public static int	GetStackCount(Item item)
		{
			if (null == item.normalFeature)
				return 1;

			return item.normalFeature.StackCount;
		}

		private NItem.Base			baseFeature			= null;	//기본	
		private NItem.Period		periodFeature		= null; //기간
		private NItem.Equip			equipFeature		= null; //장비	
		private NItem.Pet			petFeature			= null; //펫	
		private NItem.Normal		normalFeature		= null; //일반	
	}
}
