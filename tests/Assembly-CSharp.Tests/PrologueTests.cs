using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PrologueTests
    {
        // Entering the field opens the prologue tutorial with the steps whose quest, world and NPC
        // the tables hold: Field01's new character has none, so the tutorial ends at once, and the
        // package offers that wait for its end may open.
        [Fact]
        public void ThePrologueOpensAtTheFieldEntryAndEndsWithoutSteps()
        {
            Isolated.Run(typeof(PrologueTests), nameof(Prologue));
        }

        private static void Prologue()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.NField.TutorialManager manager = NGameObject.NObject.Static.Instance.Field.TutorialManager;
                Assert.True(manager.IsOpen);
                Play.Until(() => manager.IsFinish, "the prologue's end");
                Assert.Empty(manager.StateList);
                Assert.True(NGameProcess.NStatic.NFunction.EventPackage.CanShow());
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
