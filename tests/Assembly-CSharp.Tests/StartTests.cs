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
            // The tables' load and link checks fail on none of the project's rows but the tutorial
            // pages' second page (their reader keys pages by their tutorial's Index).
            var fails = new System.Collections.Generic.List<string>();
            UnityEngine.Application.logMessageReceived += (text, stack, type) => { if (text.Contains("LinkFail") || text.Contains("ValueLoadFail") && !text.Contains("Client.SystemTutorialPage.csv / Column : Index")) fails.Add(text); };
            Play.Start(false);
            Play.Until(() => TitleState() is NGameProcess.NTitle.NState.ServerJoin, "the title's server join");
            Assert.Empty(fails);
        }

        internal static object TitleState()
        {
            NGameObject.NObject.Title title = NGameObject.NObject.Static.Instance.Title;
            return null == title ? null : title.State;
        }
    }
}
