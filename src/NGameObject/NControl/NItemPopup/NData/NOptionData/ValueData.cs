/*
 * Numeric option entry for the item popup. It keeps the base, extend, potential and label values
 * apart and adds a combined value that Info.Compare uses.
 */
using ClientLogic.Table.NFlyweight.NItem;

namespace NGameObject.NControl.NItemPopup.NData.NOptionData
{
    public class ValueData : IOptionData
    {
        string code;

        public ValueData(string code, OptionLabel.Flyweight optionLabelFlyweight, int baseValue, int extendValue, int potentialValue, int labelValue, EValueDataType eValueDataType, int potentialSortKey)
        {
            this.code = code;

            this.OptionLabelFlyweight = optionLabelFlyweight;
            this.BaseValue = baseValue;
            this.ExtendValue = extendValue;
            // CombineValue is fixed at construction as base plus extend, so 50 and 10 give 60.
            // Potential and label values are not included.
            this.CombineValue = this.BaseValue + this.ExtendValue;
            this.PotentialValue = potentialValue;
            this.LabelValue = labelValue;
            this.ValueType = eValueDataType;
            this.PotentialSortKey = potentialSortKey; 
        }

        public string Code
        {
            get
            {
                return this.code;
            }
        }

        public EDataType Type
        {
            get
            {
                return EDataType.Value;
            }
        }

        public EValueDataType ValueType { get; private set; }
        public int BaseValue { get; private set; }
        public int ExtendValue { get; private set; }
        public int CombineValue { get; private set; }
        /// <summary>
        /// Stays 0 until SetComparedValue is called. Info.Compare fills it with this option's
        /// combined value minus the other item's.
        /// </summary>
        public int ComparedValue { get; private set; }
        public int PotentialValue { get; private set; }
        public int LabelValue { get; private set; }
        public OptionLabel.Flyweight OptionLabelFlyweight { get; private set; }
        public int PotentialSortKey { get; private set; }

        public void SetComparedValue(int value)
        {
            this.ComparedValue = value;
        }
    }
}
