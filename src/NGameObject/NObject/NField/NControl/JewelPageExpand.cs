/*
 * Keeps the item used to expand a jewel page and exposes the matching control.
 */
namespace NGameObject.NObject.NField.NControl
{
	public class JewelPageExpand : AObjectControl
	{
		public Logic.NFeature.Item ExpandItem;

		public NGameObject.NControl.JewelPageExpand Control
		{
			get { return this.GetControl() as NGameObject.NControl.JewelPageExpand; }
		}
	}
}
