/*
 * Creates one Map, one Command and one Path when the type initializes and hands the same instances
 * to every caller; Path.Initialize reads Map through here.
 */
namespace NPhysics.NMatrix
{
    public static class Static
    {
        private static Map map = new Map();

        public static Map Map
        {
            get { return map; }
        }

        private static Command command = new Command();
        
        public static Command Command
        {
            get { return command; }
        }
		
		private static Path path = new Path();
        
        public static Path Path
        {
            get { return path; }
        }
    }
}
