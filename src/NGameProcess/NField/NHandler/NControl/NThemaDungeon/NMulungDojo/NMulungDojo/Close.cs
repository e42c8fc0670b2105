/*
 * Closes the dojo screen through the dojo function layer on release; pressing, holding or hovering
 * over the button changes nothing.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NMulungDojo.NMulungDojo
{
	public class Close : NBase.NObject.IHandler
	{
		public Close( )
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
			NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.Close( );
		}
	}
}
