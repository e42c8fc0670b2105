using Xunit;

namespace AssemblyCSharp.Tests
{
    public class StartTests
    {
        // The player wakes the scene's UI root and NHandler.Main; the logo scene checks the
        // version against the build-in version table, plays its logo once and starts the title
        // scene, which signs in, loads its resources and tables and comes to the server join.
        [Fact]
        public void TheStartGoesFromTheLogoToTheTitlesServerJoin()
        {
            Isolated.Run(typeof(StartTests), nameof(StartToTheServerJoin));
        }

        private static void StartToTheServerJoin()
        {
            Play.Start(false);
            Play.Until(() => TitleState() is NGameProcess.NTitle.NState.ServerJoin, "the title's server join");
        }

        internal static object TitleState()
        {
            NGameObject.NObject.Title title = NGameObject.NObject.Static.Instance.Title;
            return null == title ? null : title.State;
        }
    }
}
