
/*
 * Holds one numeric option line for an item popup: its code, base and extended parts, a potential
 * value, a label value and the related item and option label flyweights. CombineValue sums base
 * and extend on each read, and ItemInfo.NewCompare stores the difference against another item
 * through SetComparedValue.
 */
namespace NGameObject.NObject.NField.NControl.NItemInfoPopup
{
	public class ValueData : IData
	{
		private string code;
		private EValueDataType valueType;
		private int baseValue;
		private int extendValue;
		/// <summary>
		/// Zero until SetComparedValue runs; a positive value means this entry's CombineValue
		/// exceeds the compared one.
		/// </summary>
		private int comparedValue;
		private int potentialValue;
		private int labelValue;
		private ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight;
		private ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight optionLabelFlyweight;
		private int potentialSortKey;

		public EDataType Type
		{
			get
			{
				return EDataType.Value;
			}
		}

		public string Code
		{
			get
			{
				return this.code;
			}
		}

		public EValueDataType ValueType
		{
			get
			{
				return this.valueType;
			}
		}

		public int BaseValue
		{
			get
			{
				return this.baseValue;
			}
		}

		public int ExtendValue
		{
			get
			{
				return this.extendValue;
			}
		}

		/// <summary>
		/// Recomputed on every read; e.g. base 50 and extend 15 give 65, and NewCompare subtracts
		/// these sums rather than the separate parts.
		/// </summary>
		public int CombineValue
		{
			get
			{
				return this.baseValue + this.extendValue;
			}
		}

		public int ComparedValue
		{
			get
			{
				return this.comparedValue;
			}
		}

		public int PotentialValue
		{
			get
			{
				return this.potentialValue;
			}
		}

		public int LabelValue
		{
			get
			{
				return this.labelValue;
			}
		}

		public ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight OptionLabelFlyweight
		{
			get
			{
				return this.optionLabelFlyweight;
			}
		}

		public ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight
		{
			get
			{
				return this.itemFlyweight;
			}
		}

		/// <summary>
		/// The only member with a public setter; the constructor leaves it at zero.
		/// </summary>
		public int PotentialSortKey
		{
			get
			{
				return this.potentialSortKey;
			}

			set
			{
				this.potentialSortKey = value;
			}
		}

		public ValueData(string code, ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight optionLabelFlyweight, int baseValue, int extendValue, int potentialValue, int labelValue, EValueDataType type)
		{
			this.code = code;
			this.itemFlyweight = itemFlyweight;
			this.optionLabelFlyweight = optionLabelFlyweight;
			this.baseValue = baseValue;
			this.extendValue = extendValue;
			this.potentialValue = potentialValue;
			this.labelValue = labelValue;
			this.valueType = type;
		}

		public void SetComparedValue(int value)
		{
			this.comparedValue = value;
		}
	}
}
