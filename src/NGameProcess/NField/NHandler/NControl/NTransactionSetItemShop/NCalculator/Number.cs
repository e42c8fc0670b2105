/*
 * Appends one digit to the calculator's quantity on release, like a keypad, and caps the result at
 * the maximum stack count.
 */
#region Usings


using NBase.NObject;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using Static = NGameObject.NObject.Static;

#endregion



namespace NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NCalculator
{
	public class Number : IHandler
	{
        /// <summary>
        /// The digit this button adds, fixed when the button is constructed.
        /// </summary>
        private int number;

        #region Constructors



		public Number(int number)
		{
            this.number = number;
		}



		#endregion



		#region Methods

		public void OnDown()
		{

		}



		public void OnLongDown()
		{

		}



		public void OnHover()
		{

		}



        public void OnUp()
        {
            var calc = Static.Instance.Field.ItemShopCalc.Control;

            calc.StackCountText = calc.StackCountText + number.ToString();

            int maxStack = calc.MaxStackCount;

            calc.StackCount = int.Parse(calc.StackCountText);

            // Example: with a maximum of 30, the text "42" parses to 42, so the count is capped at
            // 30.
            if (calc.StackCount > maxStack)
            {
                calc.StackCount = maxStack;
            }

            // Rebuilding the text from the number keeps it equal to the capped value and drops
            // leading zeros, so "05" becomes "5".
            calc.StackCountText = calc.StackCount.ToString();
            calc.Text_StackCount.SetText(calc.StackCountText);
            
        }

        #endregion
	}
}
