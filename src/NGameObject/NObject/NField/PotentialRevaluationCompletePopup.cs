/*
 * Stores the valued item for the revaluation complete popup and exposes its control through a
 * typed cast.
 */
using Logic.NFeature;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PotentialRevaluationCompletePopup : AObjectControl
		{
			public Item valuedItem;
			
			public NGameObject.NControl.PotentialRevaluationCompletePopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.PotentialRevaluationCompletePopup;
                }
            }
		}
	}
}
