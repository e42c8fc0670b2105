/*
 * Stores the PetDeck slot and its byte index for the pet feed popup, and exposes its control.
 */
using static Logic.NFeature.NProperty.PetDeck;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PetFeedPopup : AObjectControl
		{
			public Slot slot;
			public byte slotIndex;

            public NGameObject.NControl.PetFeedPopup Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.PetFeedPopup;
                }
            }
		}
	}
}
