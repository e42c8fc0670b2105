/*
 * Wraps the starforce transmission result popup and carries an Item in a public field; Control
 * casts the inherited control with as.
 */
using Logic.NFeature;
using NGameObject.NControl.NStarforceTransmission;

namespace NGameObject.NObject.NField.NControl.NStarforceTransmission
{
	public class TransmissionResultPopup : AObjectControl
	{
		public global::Logic.NFeature.Item Item;
		public TransmissionResultPopup() 
		{
		}

		public NGameObject.NControl.NStarforceTransmission.TransmissionResultPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NStarforceTransmission.TransmissionResultPopup;
			}
		}
	}
}
