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
			// Returns null for a missing file and an empty string otherwise; the file's contents
			// are not read.
			if( File.Exists( path ) == false )
				return null;

			return string.Empty;
        }
	}
}
