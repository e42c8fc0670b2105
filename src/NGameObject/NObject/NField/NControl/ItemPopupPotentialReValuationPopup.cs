/*
 * Exposes the potential re-valuation popup control, with the target item, the cube item and its
 * index and name, and the lackMetho and lackCube amounts. The selection list is created once here
 * and can only be read through SelectList.
 */
using NGameObject.NControl;
using NGameObject.NControl.NItemPopup;
using Logic.NFeature;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupPotentialReValuationPopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupPotentialReValuationPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupPotentialReValuationPopup;
			}
		}

		public Info Info;
		public Item Item;
		public Item CubeItem = null;
		public int CubeItemIndex = 0;
		public string CubeName;
		public long lackMetho;
		public int lackCube;
		private SelectList selectList = new SelectList();
		public SelectList SelectList { get { return selectList; } }
	}
}
