/*
 * Calls the dojo function layer's exit confirmation when the dojo exit popup's confirm button is
 * released.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NMulungDojo.NMulungDojoExitPopup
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
			NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.ConfirmExitPopup( );
		}
	}
}
