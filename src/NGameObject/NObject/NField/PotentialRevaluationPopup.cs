/*
 * Exposes the potential revaluation popup control by casting GetControl, which yields null on a
 * mismatch.
 */
using UnityEngine;
using Logic.NConfig;
using NGameObject.NControl;
namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PotentialRevaluationPopup : AObjectControl
		{
			public NGameObject.NControl.PotentialRevaluationPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.PotentialRevaluationPopup;
                }
            }
			
		}
	}
}
