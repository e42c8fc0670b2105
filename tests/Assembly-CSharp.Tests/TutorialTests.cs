using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class TutorialTests
    {
        private static NGameObject.NObject.NField.SystemTutorial SystemTutorial()
        {
            return NGameObject.NObject.Static.Instance.Field.SystemTutorial;
        }

        // The quick contents' star force field carries its system tutorial's waypoint for a new
        // character: under auto hunt it only shows the game's notice; once a manual press has
        // stopped the auto hunt it opens the entry popup, whose confirm asks the server to start
        // the tutorial, and the screen's taps turn its pages until the last one completes it.
        [Fact]
        public void SystemTutorialRunsPagesOnTaps()
        {
            Isolated.Run(typeof(TutorialTests), nameof(StarforceField));
        }

        private static void StarforceField()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("StarForceFieldSlot/Button");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "Stop the auto hunt to start the tutorial."), "the auto hunt notice");
                Assert.Null(field.SystemTutorialEntryPopup);

                Play.Tap("JumpButton");
                Play.Wait(30);
                Play.Tap("StarForceFieldSlot/Button");
                Play.Until(() => null != field.SystemTutorialEntryPopup?.Control, "the entry popup");
                Play.Tap("systemtutorialentrypopup(Clone)/ConfirmButton");
                Play.Until(() => 1 == SystemTutorial().ActiveSubject?.Page?.Flyweight.PageOffset.Value && null != field.SystemTutorialUI?.Control, "the first page");
                Assert.True(Play.ServerSaid("QA_StartSystemTutorial: Hero1 starts system tutorial 27101"));
                Assert.Null(field.SystemTutorialEntryPopup);

                Play.Tap("TouchScreen");
                Play.Until(() => 2 == SystemTutorial().ActiveSubject?.Page?.Flyweight.PageOffset.Value, "the second page");
                Assert.Equal("Gather stars and come back stronger.", field.SystemTutorialUI.Control.Text.Label.text);
                Play.Tap("TouchScreen");
                Play.Until(() => null == SystemTutorial().ActiveSubject, "the tutorial done");
                Assert.False(SystemTutorial().SubjectTree.ContainsKey("StarforceField"));
                Assert.Null(field.SystemTutorialUI);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The tutorial screen's skip button asks first: while its popup is open a tap of the screen
        // turns no page, and its OK ends the tutorial at once.
        [Fact]
        public void SkipPopupEndsTutorial()
        {
            Isolated.Run(typeof(TutorialTests), nameof(Skip));
        }

        private static void Skip()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("MenuButton");
                Play.Tap("QuickContent/Button");
                Play.Tap("JumpButton");
                Play.Wait(30);
                Play.Tap("StarForceFieldSlot/Button");
                Play.Until(() => null != field.SystemTutorialEntryPopup?.Control, "the entry popup");
                Play.Tap("systemtutorialentrypopup(Clone)/ConfirmButton");
                Play.Until(() => null != field.SystemTutorialUI?.Control, "the tutorial screen");
                Play.Tap("SkipButton");
                Play.Until(() => null != field.SystemTutorialSkipPopup?.Control, "the skip popup");
                Play.Tap("TouchScreen");
                Play.Wait(30);
                Assert.Equal(1, SystemTutorial().ActiveSubject.Page.Flyweight.PageOffset.Value);
                Play.Tap("systemtutorialskippopup(Clone)/OkButton");
                Play.Until(() => null == SystemTutorial().ActiveSubject, "the tutorial skipped");
                Assert.False(SystemTutorial().SubjectTree.ContainsKey("StarforceField"));
                Assert.Null(field.SystemTutorialSkipPopup);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
