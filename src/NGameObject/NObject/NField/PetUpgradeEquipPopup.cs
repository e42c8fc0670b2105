/*
 * Stores the PetDeck slot and its byte index for the pet upgrade equip popup, and exposes its
 * control.
 */
using static Logic.NFeature.NProperty.PetDeck;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PetUpgradeEquipPopup : AObjectControl
		{
			public byte slotIndex;
			public Slot slot;

            public NGameObject.NControl.PetUpgradeEquipPopup Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.PetUpgradeEquipPopup;
                }
            }
		}
	}
}
