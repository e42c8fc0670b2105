/*
 * Closes the dojo ticket-shortage popup when the button is released; the down, long-down and hover
 * callbacks of the handler interface take no action.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NMulungDojo.MulungDojoTicketLackPopup
{
	public class Cancel : NBase.NObject.IHandler
	{
		public Cancel( )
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
			NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.CloseTicketLackPopup( );
		}
	}
}
