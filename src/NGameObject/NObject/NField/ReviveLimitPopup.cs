/*
 * Stores a WorldType string, which starts empty, for the revive limit popup and exposes its
 * control.
 */
using UnityEngine;
using NGameObject.NControl;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class ReviveLimitPopup : AObjectControl
		{
			public string WorldType = string.Empty;

			public ReviveLimitPopup()
			{
			}

			public NGameObject.NControl.ReviveLimitPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.ReviveLimitPopup;
                }
            }
		}
	}
}
