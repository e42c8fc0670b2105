/*
 * Wraps the starforce toad hammer confirm popup; Control casts the inherited control with as, or
 * null.
 */
using NGameObject.NControl.NStarforceToadHammer;
using UnityEngine;

namespace NGameObject.NObject.NField.NControl.NStarforceToadHammer
{
	public class ToadHammerConfirmPopup : AObjectControl
	{
		public ToadHammerConfirmPopup() 
		{
		}

		public NGameObject.NControl.NStarforceToadHammer.ToadHammerConfirmPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NStarforceToadHammer.ToadHammerConfirmPopup;
			}
		}

	}
}
