/*
 * Holds one shared instance each of Init, Login and Run, created when the class is first used and
 * handed out through read-only properties.
 */
using Swift.Infra;
using UnityEngine;
using Logic.NProtocol.NState;

namespace Logic.NProtocol.NState
{
    internal static class Static
    {
        private static Init init = new Init();
        private static Login login = new Login();
        private static Run run = new Run();
        public static Init Init { get { return init; } }
        public static Login Login { get { return login; } }
        public static Run Run { get { return run; } }
    }
}
