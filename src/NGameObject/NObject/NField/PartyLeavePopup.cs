/*
 * Exposes the party leave popup control by casting GetControl, which yields null on a type
 * mismatch.
 */
using UnityEngine;
using Logic.NConfig;
using NGameObject.NControl;
namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PartyLeavePopup : AObjectControl
		{
			public NGameObject.NControl.PartyLeavePopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.PartyLeavePopup;
                }
            }
			
		}
	}
}
