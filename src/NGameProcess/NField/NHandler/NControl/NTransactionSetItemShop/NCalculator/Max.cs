/*
 * Sets the calculator's quantity to its maximum stack count and keeps the number, its text and the
 * on-screen label in step.
 */
#region Usings


using NBase.NObject;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using Static = NGameObject.NObject.Static;

#endregion



namespace NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NCalculator
{
	public class Max : IHandler
	{
        #region Constructors



		public Max()
		{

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

            // Both fields are set because digit presses append to the text, while confirm reads
            // the number.
            calc.StackCountText = calc.MaxStackCount.ToString();
            calc.StackCount = calc.MaxStackCount;
            calc.Text_StackCount.SetText(calc.StackCountText);
        }

        #endregion
	}
}
