/*
 * Exposes the party creation popup control, found under NPopupControl, by casting GetControl.
 */
using UnityEngine;
using NGameObject.NControl.NPopupControl;
namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class PartyCreatePopup : AObjectControl
		{
			public NGameObject.NControl.NPopupControl.PartyCreatePopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.NPopupControl.PartyCreatePopup;
                }
            }
		}
	}
}
