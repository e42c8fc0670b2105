/*
 * Each instance holds one package item entry of the box. Release opens the item info popup for it
 * through BoxInfoPopup.OpenItemInfoPopup; other events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class ChoicePopupItemDetail : NBase.NObject.IHandler
	{
        //+ Construct
		private Logic.NTable.NFlyweight.NItem.PackageItems.Flyweight.Item item;
        public ChoicePopupItemDetail(Logic.NTable.NFlyweight.NItem.PackageItems.Flyweight.Item item)
		{
            this.item = item;
		}
        //+ Method
        //- Operation
		public void OnDown()
		{
			// Null
		}
		public void OnLongDown()
		{
			// Null
		}
		public void OnHover()
		{
			// Null
		}
		public void OnUp()
		{
			NGameProcess.NField.NFunction.BoxInfoPopup.OpenItemInfoPopup(this.item);
		}
	}
}
