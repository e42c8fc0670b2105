/*
 * Exposes the revive popup control by casting GetControl, which yields null on a mismatch.
 */
using UnityEngine;
using Logic.NConfig;
using NGameObject.NControl;
namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class RevivePopup : AObjectControl
		{
			public NGameObject.NControl.RevivePopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.RevivePopup;
                }
            }
		}
	}
}
