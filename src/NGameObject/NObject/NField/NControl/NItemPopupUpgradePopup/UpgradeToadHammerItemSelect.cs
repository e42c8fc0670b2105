/*
 * Wraps the item select control of the upgrade toad hammer flow; Control returns the inherited
 * control cast with as, or null on a type mismatch.
 */
using NGameObject.NControl;
using Logic;
using NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer;

namespace NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup
{
	public class UpgradeToadHammerItemSelect : AObjectControl
	{
		public UpgradeToadHammerItemSelect() 
		{
		}

		public NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer.UpgradeToadHammerItemSelect Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer.UpgradeToadHammerItemSelect;
			}
		}
	}
}
