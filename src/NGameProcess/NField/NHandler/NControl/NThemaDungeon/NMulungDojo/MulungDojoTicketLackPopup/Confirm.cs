/*
 * Asks the dojo function layer to show the crystal popup when the ticket-shortage popup's confirm
 * button is released.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NMulungDojo.MulungDojoTicketLackPopup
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
			NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.ShowCristalPopup( );
		}
	}
}
