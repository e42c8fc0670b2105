/*
 * Keeps one ITrace for the process. Trace is null until Open runs; a second Open reports through
 * the old trace and then replaces it.
 */
namespace Logic.NSystem
{    
    public static class Static
    {
        private static ITrace trace = null;
        public static void Open(ITrace trace)
        {
            if (Static.trace != null)
                Static.trace.Fail("Alread Opened");
            
            Static.trace = trace;
        }
        public static ITrace Trace { get { return trace; } }        
    }
}
