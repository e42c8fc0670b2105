/*
 * A comparable IData entry. It holds a code, a value kind, a base value, an extend value, an
 * optional option label flyweight and a compared value that ItemInfo fills in. CombineValue is the
 * sum that ItemInfo compares.
 */
using Flyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight;

namespace NGameObject.NObject.NField.NControl.NCommon
{
    public class ValueData : IData
    {
        private string code = null;
        private EValueDataType valueType = EValueDataType.None;
        private int baseValue = 0;
        private int extendValue = 0;
        /// <summary>
        /// Stays 0 until SetComparedValue is called.
        /// </summary>
        private int comparedValue = 0;
        private Flyweight optionLabelFlyweight = null;

        /// <summary>
        /// Leaves optionLabelFlyweight null; use the other constructor to attach a label.
        /// </summary>
        public ValueData(string code, int baseValue, int extendValue, EValueDataType type)
        {
            this.code = code;
            this.baseValue = baseValue;
            this.extendValue = extendValue;
            this.valueType = type;
        }

        public ValueData(string code, int baseValue, int extendValue, EValueDataType type, Flyweight optionLabelFlyweight)
        {
            this.code = code;
            this.baseValue = baseValue;
            this.extendValue = extendValue;
            this.valueType = type;
            this.optionLabelFlyweight = optionLabelFlyweight;
        }

        /// <summary>
        /// Always Value, which is what lets ItemInfo cast this entry and compare it.
        /// </summary>
        public EDataType Type
        {
            get { return EDataType.Value; }
        }
        public string Code
        {
            get { return this.code; }
        }
        public EValueDataType ValueType
        {
            get { return this.valueType; }
        }
        public int BaseValue
        {
            get { return this.baseValue; }
        }
        public int ExtendValue
        {
            get { return this.extendValue; }
        }
        /// <summary>
        /// Computed on each read. Example: base 12 and extend 3 give 15. In the default unchecked
        /// context, int addition wraps on overflow.
        /// </summary>
        public int CombineValue
        {
            get { return (this.baseValue + this.extendValue); }
        }
        public int ComparedValue
        {
            get { return this.comparedValue; }
        }
        public Flyweight OptionLabelFlyweight
        {
            get { return this.optionLabelFlyweight; }
        }
        /// <summary>
        /// The only writer of comparedValue. ItemInfo.Compare stores either a difference or a plain
        /// total through it.
        /// </summary>
        public void SetComparedValue(int value)
        {
            this.comparedValue = value;
        }
    }
}
