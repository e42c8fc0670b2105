/*
 * Stores the scroll item while a target item is being selected, and exposes the selection control.
 */
using Logic.NConfig;
using Logic.NFeature;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PotentialScrollItemSelect : AObjectControl
		{
			public Item ScrollItem;
			
			public NGameObject.NControl.PotentialScrollItemSelect Control {
				get {
					return this.GetControl() as NGameObject.NControl.PotentialScrollItemSelect;
				}
			}
		}
	}
}
