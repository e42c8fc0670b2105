/*
 * Wraps the item select control of the upgrade transmission flow; Control casts the inherited
 * control with as, giving null on mismatch.
 */
using Logic;
using NGameObject.NControl.NItemPopupUpgradePopup.NTransmission;

namespace NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup
{
	public class UpgradeTransmissionItemSelect : AObjectControl
	{
		public UpgradeTransmissionItemSelect() 
		{
		}

		public NGameObject.NControl.NItemPopupUpgradePopup.NTransmission.UpgradeTransmissionItemSelect Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NItemPopupUpgradePopup.NTransmission.UpgradeTransmissionItemSelect;
			}
		}
	}
}
