/*
 * Holds one package item entry shown in the box info popup. Release opens that entry's item info
 * popup through BoxInfoPopup.OpenItemInfoPopup; other events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NBoxInfoPopup
{
	//- Class
	public class InfoPopupItemDetail : NBase.NObject.IHandler
	{
        //+ Construct
		private Logic.NTable.NFlyweight.NItem.PackageItems.Flyweight.Item item;
        public InfoPopupItemDetail(Logic.NTable.NFlyweight.NItem.PackageItems.Flyweight.Item item)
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
