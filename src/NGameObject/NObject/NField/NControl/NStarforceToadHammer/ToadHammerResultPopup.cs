/*
 * Wraps the starforce toad hammer result popup and carries an Item in a public field; Control
 * casts the inherited control.
 */
using NGameObject.NControl.NStarforceToadHammer;
using Logic.NFeature;

namespace NGameObject.NObject.NField.NControl.NStarforceToadHammer
{
	public class ToadHammerResultPopup : AObjectControl
	{
		public global::Logic.NFeature.Item Item;
		public ToadHammerResultPopup() 
		{
		}

		public NGameObject.NControl.NStarforceToadHammer.ToadHammerResultPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NStarforceToadHammer.ToadHammerResultPopup;
			}
		}
	}
}
