/*
 * Exposes the revaluation not-choose popup control by casting GetControl.
 */
using Logic.NConfig;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PotentialRevaluationNotChoosePopup : AObjectControl
		{
			public NGameObject.NControl.PotentialRevaluationNotChoosePopup Control {
				get {
					return this.GetControl() as NGameObject.NControl.PotentialRevaluationNotChoosePopup;
				}
			}
		}
	}
}
