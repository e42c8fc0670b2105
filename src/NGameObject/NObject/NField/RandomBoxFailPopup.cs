/*
 * Stores the failure message for the random box fail popup and exposes its control through a typed
 * cast.
 */
using UnityEngine;
using NGameObject.NControl;
using Logic.NConfig;
using Logic.NFeature.NProperty;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class RandomBoxFailPopup : AObjectControl
		{
            public string Message;
            public NGameObject.NControl.RandomBoxFailPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.RandomBoxFailPopup;
                }
            }
		}
	}
}
