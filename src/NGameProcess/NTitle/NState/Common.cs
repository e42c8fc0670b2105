using System.Text;
using System.IO;

namespace NGameProcess.NTitle.NState
{
	public static class Common
	{
		public static string LoadText( string path )
        {
			Encoding encoding = Encoding.GetEncoding( 51949 ); // 한글 EUC-KR
			return LoadText( encoding, path );
        }
		public static string LoadText( Encoding encoding, string path )
        {
			// Returns null for a missing file, otherwise the file's text in the given encoding.
			if( File.Exists( path ) == false )
				return null;

			return File.ReadAllText( path, encoding );
        }
	}
}
