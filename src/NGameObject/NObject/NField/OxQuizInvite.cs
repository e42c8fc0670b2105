/*
 * Exposes the OX quiz invite control by casting GetControl, which yields null on a mismatch.
 */
using UnityEngine;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class OxQuizInvite : AObjectControl
		{
			public NGameObject.NControl.NOxQuiz.OxQuizInvite Control {
                get {
                    return this.GetControl() as NGameObject.NControl.NOxQuiz.OxQuizInvite;
                }
            }
		}
	}
}
