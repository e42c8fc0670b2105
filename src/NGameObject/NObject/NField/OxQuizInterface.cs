/*
 * Exposes the OX quiz interface control and keeps a ReserveGameOpen flag, which defaults to false
 * until it is set.
 */
using UnityEngine;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class OxQuizInterface : AObjectControl
		{
			public NGameObject.NControl.NOxQuiz.OxQuizInterface Control {
                get {
                    return this.GetControl() as NGameObject.NControl.NOxQuiz.OxQuizInterface;
                }
            }
			
			public bool ReserveGameOpen
			{
				get;
				set;
			}
		}
	}
}
