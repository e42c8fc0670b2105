/*
 * Stores the pet slot index and the replacing item for the pet equip replace popup, and exposes
 * its control.
 */
using Logic.NFeature;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PetEquipReplacePopup : AObjectControl
		{

            public byte PetSlotIndex;
            public Item EquipItem;

            public NGameObject.NControl.PetEquipReplacePopup Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.PetEquipReplacePopup;
                }
            }
		}
	}
}
