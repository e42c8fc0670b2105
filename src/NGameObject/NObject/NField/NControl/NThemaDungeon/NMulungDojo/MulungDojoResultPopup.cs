/*
 * Wraps the Mulung Dojo result popup and carries clear seconds, clear floor and ranking order in
 * public fields; Control casts the inherited control.
 */
using NGameObject.NControl;
using NGameObject.NControl.NThemaDungeon.NMulungDojo;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo
{
	public class MulungDojoResultPopup : AObjectControl
	{
		public int clearSeconds;
		public int clearFloor;
		public int rankingOrder;
		public MulungDojoResultPopup() 
		{
		}

		public NGameObject.NControl.NThemaDungeon.NMulungDojo.MulungDojoResultPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NThemaDungeon.NMulungDojo.MulungDojoResultPopup;
			}
		}
	}
}
