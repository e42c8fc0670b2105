using Xunit;

namespace AssemblyCSharp.Tests
{
    public class NavigationTests
    {
        // The quest menu's navigation to a quest's NPC asks the server stand-in, which takes the
        // player there; the player stands by the guide, whose dialog opens. Under auto play the
        // navigation is refused.
        [Fact]
        public void TheServerTakesThePlayerToTheQuestsNpc()
        {
            Isolated.Run(typeof(NavigationTests), nameof(NavigateToTheGuide));
        }

        private static void NavigateToTheGuide()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => Play.ServerSaid("Hero1 starts auto play"), "the auto play taken again");
                Play.Tap("QuestMenu/Button");
                Play.Until(() => null != field.QuestMenu && null != field.QuestMenu.Control, "the quest menu");
                Play.Tap("RecommendQuestList1/ScrollView/Item(Clone)/SelectButton");
                Play.Tap("NavigationEnableButton");
                Play.Wait(10);
                Assert.False(Play.ServerSaid("CQ_NavigateWorldGroup"));

                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");
                Play.Tap("NavigationEnableButton");
                Play.Until(() => Play.ServerSaid("CQ_NavigateWorldGroup: Hero1 is taken by 0 warp(s) from world 1 to world 1, at 300 on terrain 1"), "the server's navigation");
                Play.Until(() => 300f == field.PC.ActionNew.Walker.Relative.x, "the player by the guide");
                Play.Until(() => null != field.QuestDialog && null != field.QuestDialog.Control, "the guide's dialog");
                Assert.Equal("Npc_Guide", field.QuestDialog.OwnerAgent.Property.Dummy.Flyweight.Code);
                Assert.False(field.Navigation.Active);
            }
            finally
            {
                Play.Stop();
            }
        }

        // From Field02 the server takes the player through the portal's warp into Field01, and
        // sets it down by the guide.
        [Fact]
        public void TheServerTakesThePlayerThroughAWarp()
        {
            Isolated.Run(typeof(NavigationTests), nameof(NavigateFromField02));
        }

        private static void NavigateFromField02()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Until(() => Play.ServerSaid("Hero1 starts auto play"), "the auto play taken again");
                // The walk's pace is the clock's, so the button is held until the portal is reached, in
                // touches long enough to pass both snails within the unbeatable time after the first one's
                // strike, and short enough to stop in the portal (x 440 to 560).
                Play.Hold("RightButton", () => NGameObject.NObject.Static.Instance.Field.PC.ActionNew.Walker.Relative.x >= 460f, 200);
                Play.Wait(10);
                Play.Tap("UpButton");
                Play.Until(() => Play.ServerSaid("CN_Sync: Hero1 in world 2"), "the warp into the second world");
                Play.Wait(30);
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("QuestMenu/Button");
                Play.Until(() => null != field.QuestMenu && null != field.QuestMenu.Control, "the quest menu");
                Play.Tap("RecommendQuestList1/ScrollView/Item(Clone)/SelectButton");
                Play.Tap("NavigationEnableButton");
                Play.Until(() => Play.ServerSaid("CQ_NavigateWorldGroup: Hero1 is taken by 1 warp(s) from world 2 to world 1, at 300 on terrain 1"), "the server's navigation");
                Play.Until(() => Play.ServerSaid("CN_Sync: Hero1 in world 1"), "the way back into the first world");
                Play.Until(() => "Field01" == Logic.Static.Entity.User.Property.World.Flyweight.Code && 300f == NGameObject.NObject.Static.Instance.Field.PC.ActionNew.Walker.Relative.x, "the player by the guide");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
