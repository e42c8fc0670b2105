using Xunit;

namespace AssemblyCSharp.Tests
{
    public class SupportTests
    {
        private static NGameObject.NControl.NMainInterface.Support Support()
        {
            return NGameObject.NObject.Static.Instance.Field.MainInterface.Control.Support;
        }

        // The main interface's support button slides its panel out and back; without the launching
        // event's content version served, its button stays hidden, as do the attendance menus.
        [Fact]
        public void TheSupportPanelOpensAndCloses()
        {
            Isolated.Run(typeof(SupportTests), nameof(OpenAndClose));
        }

        private static void OpenAndClose()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var support = Support();
                Assert.False(support.LaunchingEvent.Button.gameObject.activeSelf);
                Assert.False(support.AttendantNormal.Button.gameObject.activeSelf);
                Assert.True(support.NaverCafe.Button.gameObject.activeSelf);

                Play.Tap("Support/ActiveButton");
                Assert.True(support.IsActive);
                Play.Until(() => support.Animation.to.x == support.transform.localPosition.x && support.Animation.from.x != support.Animation.to.x, "the panel slid out");

                Play.Tap("Support/ActiveButton");
                Assert.False(support.IsActive);
                Play.Until(() => support.Animation.from.x == support.transform.localPosition.x, "the panel slid back");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
