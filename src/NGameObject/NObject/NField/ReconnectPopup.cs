/*
 * Exposes the reconnect popup control by casting GetControl, which yields null on a mismatch.
 */
using UnityEngine;
using Logic.NConfig;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class ReconnectPopup : AObjectControl
		{
			public NGameObject.NControl.ReconnectPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.ReconnectPopup;
                }
            }
		}
	}
}
