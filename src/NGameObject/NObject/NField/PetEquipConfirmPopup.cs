/*
 * Stores the pet slot index and the item to equip for the pet equip confirm popup, and exposes its
 * control.
 */
using Logic.NFeature;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PetEquipConfirmPopup : AObjectControl
		{

            public byte PetSlotIndex;
            public Item EquipItem;


            public NGameObject.NControl.PetEquipConfirmPopup Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.PetEquipConfirmPopup;
                }
            }
		}
	}
}
