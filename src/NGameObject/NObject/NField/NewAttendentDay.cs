/*
 * Exposes the attendance day control, found under NAttendentNormalPopup, by casting GetControl,
 * which yields null on a type mismatch.
 */
using UnityEngine;
using Logic.NConfig;
using NGameObject.NControl;
namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class NewAttendentDay : AObjectControl
		{
			public NGameObject.NControl.NAttendentNormalPopup.NewAttendentDay Control {
                get {
                    return this.GetControl() as NGameObject.NControl.NAttendentNormalPopup.NewAttendentDay;
                }
            }
		}
	}
}
