/*
 * Stores the PetDeck slot whose period is being extended and exposes the extend period popup
 * control.
 */
using static Logic.NFeature.NProperty.PetDeck;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PetExtendPeriodPopup : AObjectControl
		{
			public Slot slot;

            public NGameObject.NControl.PetExtendPeriodPopup Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.PetExtendPeriodPopup;
                }
            }
		}
	}
}
