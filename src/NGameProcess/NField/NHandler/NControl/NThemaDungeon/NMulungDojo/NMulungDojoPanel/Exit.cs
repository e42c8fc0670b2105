/*
 * Opens the dojo exit popup when the panel's exit button is released; the dojo exit popup's
 * confirm handler then calls ConfirmExitPopup.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NMulungDojo.NMulungDojoPanel
{
	public class Exit : NBase.NObject.IHandler
	{
		public Exit( )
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
			NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.OpenExitPopup( );
		}
	}
}
