/*
 * Wraps the starforce toad hammer item select control; Control returns the inherited control cast
 * with as, or null.
 */
using NGameObject.NControl;
using Logic;
using NGameObject.NControl.NStarforceToadHammer;

namespace NGameObject.NObject.NField.NControl.NStarforceToadHammer
{
	public class ToadHammerItemSelect : AObjectControl
	{
		public ToadHammerItemSelect() 
		{
		}

		public NGameObject.NControl.NStarforceToadHammer.ToadHammerItemSelect Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NStarforceToadHammer.ToadHammerItemSelect;
			}
		}
	}
}
