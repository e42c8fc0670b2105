/*
 * When its confirm button is released, passes the calculator's item and entered quantity to the
 * sell page's selection, then closes and unloads the calculator the same way the cancel handler
 * does.
 */
#region Usings


using NBase.NObject;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using Static = NGameObject.NObject.Static;

#endregion



namespace NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NCalculator
{
	public class Confirm : IHandler
	{

        public Confirm()
        {

        }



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
            var shop = Static.Instance.Field.Shop.ItemShop;
			var calc = Static.Instance.Field.ItemShopCalc.Control;

			// A quantity of zero selects nothing, but the calculator is still closed below.
			if (calc.StackCount != 0)
			{
                shop.PageSell.SelectSellItem(calc.StackItem, calc.StackCount);
			}

			calc.Close();

			var field = Static.Instance.Field;

			NGameProcess.NField.NFunction.NResource.NUI.Loader<ItemShopCalc>.Unload(field.ItemShopCalc);

			field.ItemShopCalc = null;
		}
	}
}
