/*
 * Closes the item shop quantity calculator when its cancel button is released, selling nothing,
 * then unloads the calculator UI and clears the field's reference to it.
 */
#region Usings


using NBase.NObject;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using Static = NGameObject.NObject.Static;

#endregion



namespace NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NCalculator
{
	public class Cancel : IHandler
	{
		#region Constructors



		public Cancel()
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

			calc.Close();

			var field = Static.Instance.Field;

			NGameProcess.NField.NFunction.NResource.NUI.Loader<ItemShopCalc>.Unload(field.ItemShopCalc);

			// Cleared after the unload so the field no longer points at the unloaded calculator.
			field.ItemShopCalc = null;

		}

		#endregion
	}
}
