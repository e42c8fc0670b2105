/*
 * Stores the target and scroll items for the potential scroll confirm popup, and exposes its
 * control.
 */
using Logic.NFeature;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PotentialScrollConfirmPopup : AObjectControl
		{
			public Item LogicItem;
			
			public Item ScrollItem;
			
			public NGameObject.NControl.PotentialScrollConfirmPopup Control {
				get {
					return this.GetControl() as NGameObject.NControl.PotentialScrollConfirmPopup;
				}
			}
		}
	}
}
