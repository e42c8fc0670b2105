/*
 * Stores the item being used for a pet period extension and exposes the matching popup control.
 */
using Logic.NFeature;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PetPeriodExtensionPopup : AObjectControl
		{
            public Item UseItem;


            public NGameObject.NControl.PetPeriodExtensionPopup Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.PetPeriodExtensionPopup;
                }
            }
		}
	}
}
