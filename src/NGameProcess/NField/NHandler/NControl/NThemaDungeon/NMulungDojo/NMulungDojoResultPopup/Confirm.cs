/*
 * Closes the dojo result popup on release by calling CloseResultPopup with its flag set to true;
 * pressing, holding and hovering do nothing.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NMulungDojo.NMulungDojoResultPopup
{
	public class Confirm : NBase.NObject.IHandler
	{
		public Confirm( )
		{
		}

		public void OnDown( )
		{
		}

		public void OnLongDown( )
		{
		}

		public void OnHover( )
		{
		}

		public void OnUp( )
		{
			NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.CloseResultPopup( true );
		}
	}
}
