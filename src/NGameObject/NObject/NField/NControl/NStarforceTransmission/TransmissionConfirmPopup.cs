/*
 * Wraps the starforce transmission confirm popup; Control casts the inherited control with as,
 * giving null on mismatch.
 */
using NGameObject.NControl.NStarforceTransmission;
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl.NStarforceTransmission
{
	public class TransmissionConfirmPopup : AObjectControl
	{
		public TransmissionConfirmPopup() 
		{
		}

		public NGameObject.NControl.NStarforceTransmission.TransmissionConfirmPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NStarforceTransmission.TransmissionConfirmPopup;
			}
		}

	}
}
