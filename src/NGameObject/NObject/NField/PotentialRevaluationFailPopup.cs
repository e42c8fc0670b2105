/*
 * Stores the failure message text for the revaluation fail popup and exposes its control through a
 * typed cast.
 */
using UnityEngine;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PotentialRevaluationFailPopup : AObjectControl
		{
            public string FailMessage;

			public NGameObject.NControl.PotentialRevaluationFailPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.PotentialRevaluationFailPopup;
                }
            }
		}
	}
}
