/*
 * Stores the focused item for the pet slot selection popup and exposes its control through a typed
 * cast.
 */
using Logic.NFeature;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PetSlotSelectPopup : AObjectControl
		{

            public Item FocusItem { get; set; }


            public NGameObject.NControl.PetSlotSelectPopup Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.PetSlotSelectPopup;
                }
            }
		}
	}
}
