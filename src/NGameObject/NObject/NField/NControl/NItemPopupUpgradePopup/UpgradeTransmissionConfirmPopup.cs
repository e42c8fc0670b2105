/*
 * Wraps the upgrade transmission confirm popup; Control returns the inherited control cast with
 * as, so a control of another type yields null.
 */
using NGameObject.NControl.NItemPopupUpgradePopup.NTransmission;
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup
{
	public class UpgradeTransmissionConfirmPopup : AObjectControl
	{
		public UpgradeTransmissionConfirmPopup() 
		{
		}

		public NGameObject.NControl.NItemPopupUpgradePopup.NTransmission.UpgradeTransmissionConfirmPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NItemPopupUpgradePopup.NTransmission.UpgradeTransmissionConfirmPopup;
			}
		}
	}
}
