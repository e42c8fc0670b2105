using Xunit;

namespace AssemblyCSharp.Tests
{
    public class TotemTests
    {
        // A character of level 2 learns the totem skill of its job's skill set as it joins the
        // field (here after the console's level up and a channel move); the down button uses it,
        // and the server's totem enters the world with the player as its master, which the
        // remote control takes. Down again within the skill's cool time sends nothing; the totem
        // leaves after its time, and the remote control lets it go.
        [Fact]
        public void DownButtonSummonsTheTotemTheRemoteControlTakes()
        {
            Isolated.Run(typeof(TotemTests), nameof(SummonTotem));
        }

        private static void SummonTotem()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("OptionMenu/Button");
                Play.Until(() => null != field.NewOption && null != field.NewOption.Control, "the option window");
                Play.Tap("BtnOldOption");
                Play.Until(() => null != field.Option && null != field.Option.Control, "the old option window");
                Play.Tap("LevelupButton");
                Play.Until(() => 2 == Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value, "level 2");
                Play.Tap("selectChannelButton");
                Play.Until(() => null != field.SelectChannel && null != field.SelectChannel.Control, "the channel window");
                Play.Tap("item index:1");
                Play.Tap("MoveButton");
                Play.Until(() => null != Logic.Static.Entity.User.SkillDeck.SearchRoot(31400), "the totem skill learned");
                Assert.True(Play.ServerSaid("CQ_Buy: Hero1 learns skill 31400"));

                field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Play.Tap("DownButton");
                Play.Until(() => null != field.TotemRemoteControl.Target, "the totem taken by the remote control");
                var totem = field.TotemRemoteControl.Target as Logic.NFeature.NAgent.Totem;
                Assert.Equal(Logic.Static.Entity.User.Handle, totem.Property.TotemMaster.MasterHandle);
                Assert.Equal(31400, totem.Property.Dummy.Flyweight.Index);
                Assert.NotNull(totem.Pair);
                Assert.True(Play.ServerSaid("CN_UseAdvance: Hero1 uses skill 31400"));

                Play.Tap("DownButton");
                Play.Wait(30);
                Assert.True(field.SkillCoolTime.IsProgress(31400));
                Assert.Single(Play.ServerLines.FindAll(line => line.Contains("CN_UseAdvance")));

                Play.Until(() => null == field.TotemRemoteControl.Target, "the totem gone", 20000);
                Assert.True(Play.ServerSaid("1 totems leave"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
