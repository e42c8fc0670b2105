/*
 * Wraps the Mulung Dojo ticket lack popup; Control returns the inherited control cast with as, or
 * null.
 */
using NGameObject.NControl;
using NGameObject.NControl.NThemaDungeon.NMulungDojo;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo
{
	public class MulungDojoTicketLackPopup : AObjectControl
	{
		public MulungDojoTicketLackPopup() 
		{
		}

		public NGameObject.NControl.NThemaDungeon.NMulungDojo.MulungDojoTicketLackPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NThemaDungeon.NMulungDojo.MulungDojoTicketLackPopup;
			}
		}
	}
}
