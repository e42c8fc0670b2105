/*
 * Wraps the Mulung Dojo exit popup; Control returns the inherited control cast with as, or null.
 */
using NGameObject.NControl;
using NGameObject.NControl.NThemaDungeon.NMulungDojo;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo
{
	public class MulungDojoExitPopup : AObjectControl
	{
		public MulungDojoExitPopup() 
		{
		}

		public NGameObject.NControl.NThemaDungeon.NMulungDojo.MulungDojoExitPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NThemaDungeon.NMulungDojo.MulungDojoExitPopup;
			}
		}
	}
}
