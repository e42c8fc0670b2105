/*
 * Resets the calculator's entered quantity to zero and redraws the label, so the next digit press
 * starts a fresh number.
 */
#region Usings


using NBase.NObject;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using Static = NGameObject.NObject.Static;

#endregion



namespace NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NCalculator
{
	public class Delete : IHandler
	{
        #region Constructors



		public Delete()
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

			calc.StackCount = 0;
			// The text is kept as "0", so a following digit is appended and parses back to that
			// digit alone: "0" plus 7 gives "07", which parses to 7.
			calc.StackCountText = calc.StackCount.ToString();

			calc.Text_StackCount.SetText(calc.StackCountText);
		}

		#endregion
	}
}
