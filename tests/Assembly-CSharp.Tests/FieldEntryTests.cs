using Xunit;

namespace AssemblyCSharp.Tests
{
    public class FieldEntryTests
    {
        private const string Create = "CharacterCreate2(Clone)/Human/";

        // From the start as the player goes: the guest logs in and joins a channel, creates a
        // character in the lobby and starts the game with it; the field scene opens the world of
        // the join answer, builds the player's agent standing on its terrain, opens the main
        // interface, and tells the server stand-in that the world is open.
        [Fact]
        public void ANewCharacterEntersTheField()
        {
            Isolated.Run(typeof(FieldEntryTests), nameof(EnterTheField));
        }

        private static void EnterTheField()
        {
            Play.Start(true);
            try
            {
                Play.Until(() => StartTests.TitleState() is NGameProcess.NTitle.NState.ServerJoin, "the title's server join");
                NGameObject.NControl.ServerJoin2 serverJoin = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;
                Play.Tap("LoginButton");
                Play.Until(() => serverJoin.GroupList.gameObject.activeInHierarchy, "the group list");
                Play.Tap("BigSizeItem/FrameButton");
                Play.Tap("ChannelList/List/ScrollView/Item(Clone)/Button");
                Play.Tap("JoinPopup/JoinButton");

                Play.Until(() => null != UnityEngine.GameObject.Find("RaceSelect(Clone)/CreateButton"), "the lobby's race choice");
                Play.Tap("RaceSelect(Clone)/CreateButton");
                Play.Until(() => null != UnityEngine.GameObject.Find(Create + "CustomizeDialog/ConfirmButton"), "the customize dialog");
                Play.Tap(Create + "CustomizeDialog/ConfirmButton");
                Play.Until(() => null != UnityEngine.GameObject.Find(Create + "NickNameDialog/ConfirmButton"), "the nickname dialog");
                Play.Tap(Create + "NickNameDialog/NickNameInputButton");
                Play.Type("Hero1");
                Play.Tap(Create + "NickNameDialog/ConfirmButton");
                NGameObject.NObject.Lobby lobby = NGameObject.NObject.Static.Instance.Lobby;
                Play.Until(() => null != lobby.CharacterSelect.Control.SelectedItem, "the new character selected");
                Play.Tap("StartGameButton");

                Play.Until(() => null != NGameObject.NObject.Static.Instance.Field && Logic.Static.Entity.User.Sync, "the field's world open");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Assert.Null(NGameObject.NObject.Static.Instance.Lobby);
                Assert.Equal("Field01", field.World.Flyweight.Code);
                Assert.Same(Logic.Static.Entity.User, field.PC.LogicAgent);
                Assert.NotNull(field.PC.Creature);
                Assert.Equal(1, field.PC.ActionNew.Walker.Terrain.Index);
                Assert.Equal("Stand", field.PC.ActionNew.Stock.Base.Name);
                Assert.Same(field.PC, field.Camera.LookTarget);
                Assert.True(field.MainInterface.Control.gameObject.activeInHierarchy);
                Play.Until(() => { lock (Play.ServerLines) { return Play.ServerLines.Exists(line => line.Contains("CN_Sync: Hero1 in world 1")); } }, "the world's sync");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
