/*
 * Holds the shared debug Action overlay and reports exceptions marked as known; the table-hash
 * helpers do nothing or return an empty string.
 */
using UnityEngine;


namespace ClientLogic.NDebug
{
	public class Debugger
	{
		public static Action Action = new Action();

		public static void MarkAsKnownException(System.Exception e)
		{
			try {
				// Throwing gives the wrapper a stack trace, and the original exception stays as
				// its InnerException.
				throw new System.Exception("KNOWN", e);
			} catch (System.Exception ex) {
				Debug.LogError(ex.ToString());
				Swift.Infra.Trace.Exception(ex);
			}
		}

		public static void CheckTableExportOption()
		{
		}
        
        public static string CalcTableHash()
        {
            return string.Empty;
        }
        
        public static string LoadOldTableHash()
        {
            return string.Empty;
        }
        
        public static void SaveTableHash(string hash)
        {
        }
	}
}
