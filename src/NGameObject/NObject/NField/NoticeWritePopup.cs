/*
 * Exposes the guild notice writing popup control by casting GetControl, which yields null on a
 * mismatch.
 */
using UnityEngine;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class NoticeWritePopup : AObjectControl
		{
			public NGameObject.NControl.NGuildMenu.NoticeWritePopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.NGuildMenu.NoticeWritePopup;
                }
            }
		}
	}
}
