/*
 * Wraps the starforce transmission item select control; Control returns the inherited control cast
 * with as, or null.
 */
using Logic;
using NGameObject.NControl.NStarforceTransmission;

namespace NGameObject.NObject.NField.NControl.NStarforceTransmission
{
	public class TransmissionItemSelect : AObjectControl
	{
		public TransmissionItemSelect() 
		{
		}

		public NGameObject.NControl.NStarforceTransmission.TransmissionItemSelect Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NStarforceTransmission.TransmissionItemSelect;
			}
		}
	}
}
