/*
 * Wraps the upgrade toad hammer confirm popup; Control casts the inherited control with as, giving
 * null when it is another type.
 */
using NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer;
using UnityEngine;

namespace NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup
{
	public class UpgradeToadHammerConfirmPopup : AObjectControl
	{
		public UpgradeToadHammerConfirmPopup() 
		{
		}

		public NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer.UpgradeToadHammerConfirmPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer.UpgradeToadHammerConfirmPopup;
			}
		}
	}
}
