/*
 * Exposes the potential re-valuation fail popup control, with a color string and a failure message
 * kept as plain text fields.
 */
using NGameObject.NControl;
using Logic.NTable.NFlyweight.NPotential;
using NGameObject.NControl.NItemPopup.NData;

using Logic.NFeature;
using Swift;
using Logic.NTable.NFlyweight.NItem;

namespace NGameObject.NObject.NField.NControl
{
	public class ItemPopupPotentialReValuationFailPopup : AObjectControl
	{
		public NGameObject.NControl.ItemPopupPotentialReValuationFailPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.ItemPopupPotentialReValuationFailPopup;
			}
		}

		public string Color;
		public string FailMessage;
	}
}
