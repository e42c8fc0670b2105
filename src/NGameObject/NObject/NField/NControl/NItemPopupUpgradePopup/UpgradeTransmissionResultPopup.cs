/*
 * Wraps the upgrade transmission result popup and carries an Item in a public field, whose
 * global:: prefix forces Logic to resolve from the root namespace; Control casts the inherited
 * control.
 */
using Logic.NFeature;
using NGameObject.NControl.NItemPopupUpgradePopup.NTransmission;

namespace NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup
{
	public class UpgradeTransmissionResultPopup : AObjectControl
	{
		public global::Logic.NFeature.Item Item;
		public UpgradeTransmissionResultPopup() 
		{
		}

		public NGameObject.NControl.NItemPopupUpgradePopup.NTransmission.UpgradeTransmissionResultPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NItemPopupUpgradePopup.NTransmission.UpgradeTransmissionResultPopup;
			}
		}
	}
}
