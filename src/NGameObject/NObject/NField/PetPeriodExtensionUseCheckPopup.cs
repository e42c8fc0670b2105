/*
 * Stores the item being used and the focused item for the pet period extension use-check popup,
 * and exposes its control.
 */
using Logic.NFeature;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PetPeriodExtensionUseCheckPopup : AObjectControl
		{
            public Item UseItem;
            public Item FocusItem;


            public NGameObject.NControl.PetPeriodExtensionUseCheckPopup Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.PetPeriodExtensionUseCheckPopup;
                }
            }
		}
	}
}
