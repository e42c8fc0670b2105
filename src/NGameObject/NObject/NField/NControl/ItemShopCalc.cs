/*
 * Holds the item that the shop calculation control works on, and exposes that control through a
 * typed Control property.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class ItemShopCalc : AObjectControl
	{
		public Logic.NFeature.Item logicItem;

		public NGameObject.NControl.ItemShopCalc Control
		{
			get { return this.GetControl() as NGameObject.NControl.ItemShopCalc; }
		}
	}
}
