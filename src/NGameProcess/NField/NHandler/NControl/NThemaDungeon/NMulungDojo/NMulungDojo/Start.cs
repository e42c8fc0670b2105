/*
 * Starts the dojo through the dojo function layer when the button is released; the other input
 * callbacks are left empty.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NMulungDojo.NMulungDojo
{
	public class Start : NBase.NObject.IHandler
	{
		public Start( )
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
			NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.Start( );
		}
	}
}
