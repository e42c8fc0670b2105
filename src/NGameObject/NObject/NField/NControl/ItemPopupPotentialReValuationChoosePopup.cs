/*
 * Exposes the potential re-valuation choose popup control, with the shared Info data, the item
 * that was valued and the flyweight of the newly rolled potential grade.
 */
using NGameObject.NControl;
using Logic.NTable.NFlyweight.NPotential;
using NGameObject.NControl.NItemPopup.NData;

using Logic.NFeature;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupPotentialReValuationChoosePopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupPotentialReValuationChoosePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupPotentialReValuationChoosePopup;
			}
		}

		public Info info;
		public Item valuedItem;
		public PotentialGrade.BinaryFlyweight newGradeFlyweight;
	}
}
