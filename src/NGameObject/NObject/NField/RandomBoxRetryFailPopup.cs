/*
 * Exposes the random box retry fail popup control by casting GetControl, which yields null on a
 * mismatch.
 */
using UnityEngine;
using Logic.NConfig;
using NGameObject.NControl;
namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class RandomBoxRetryFailPopup : AObjectControl
		{
			public NGameObject.NControl.RandomBoxRetryFailPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.RandomBoxRetryFailPopup;
                }
            }
		}
		
	}
}
