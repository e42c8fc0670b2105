
/*
 * Stores the pet slot index for the pet equip drop popup and exposes its control through a typed
 * cast.
 */
namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PetEquipDropPopup : AObjectControl
		{

            public byte PetSlotIndex;

            public NGameObject.NControl.PetEquipDropPopup Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.PetEquipDropPopup;
                }
            }
		}
	}
}
