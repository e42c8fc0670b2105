/*
 * Wraps the upgrade toad hammer result popup and carries an Item in a public field; Control casts
 * the inherited control, yielding null on a type mismatch.
 */
using NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer;

namespace NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup
{
	public class UpgradeToadHammerResultPopup : AObjectControl
	{
		public Logic.NFeature.Item Item;

		public UpgradeToadHammerResultPopup() 
		{
		}

		public NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer.UpgradeToadHammerResultPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer.UpgradeToadHammerResultPopup;
			}
		}
	}
}
