/*
 * Holds one shared FileList, Error and DefineTree for the process; since Table reports to
 * Static.Error, failures from each parsed table accumulate in one Success flag.
 */
using System.Collections.Generic;

namespace Swift.Infra.NSheet
{
	public static class Static
	{
        static FileList fileList = new FileList();
        static Error error = new Error();
        static Dictionary<string, string> defineTree = new Dictionary<string, string>();

        public static FileList FileList
        { get { return fileList; } }

        public static Error Error
        { get { return error; } }

        public static Dictionary<string, string> DefineTree
        { get { return defineTree; } }

   }
}
