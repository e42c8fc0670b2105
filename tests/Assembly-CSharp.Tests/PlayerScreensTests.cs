using UnityEngine;
using Xunit;
using EFlag = Logic.NFeature.NProperty.Setup.EFlag.Enum;

namespace AssemblyCSharp.Tests
{
    public class PlayerScreensTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        private static bool MessageShown(string text)
        {
            return System.Array.Exists(Field().SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>(), item => item._text.Label.text == text);
        }

        // The main interface's option menu opens the option window (a second tap opens no second
        // one); its community tab's whisper switch goes to the server, which keeps it with the
        // character: back in the field from the lobby, the whisper is still blocked.
        [Fact]
        public void OptionSettingIsKept()
        {
            Isolated.Run(typeof(PlayerScreensTests), nameof(OptionSetting));
        }

        private static void OptionSetting()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("OptionMenu/Button");
                Play.Until(() => null != Field().NewOption && null != Field().NewOption.Control, "the option window");
                var window = Field().NewOption;
                Play.Tap("OptionMenu/Button");
                Play.Wait(10);
                Assert.Same(window, Field().NewOption);

                Play.Tap("CommunityTab");
                Play.Tap("Whisper/ButtonSet/Block");
                Play.Until(() => Logic.Static.Entity.User.Setup.GetValue(EFlag.BlockWhisper), "the whisper blocked");
                Assert.True(Play.ServerSaid("QA_SetupCharacter: Hero1 sets BlockWhisper to True"));
                Assert.Equal(1, window.Control.Community.Whisper.ButtonSet.SelectIndex);

                Logic.NPerform.NGame.NJoin.QA_ReturnLobby.Send();
                Play.Until(() => null != NGameObject.NObject.Static.Instance.Lobby && null == Field(), "the lobby");
                Assert.False(Logic.Static.Entity.User.Setup.GetValue(EFlag.BlockWhisper));
                Play.Until(() => null != GameObject.Find("StartGameButton"), "the start button");
                Play.Tap("StartGameButton");
                Play.Until(() => null != Field() && Logic.Static.Entity.User.Sync, "the field again");
                Assert.True(Logic.Static.Entity.User.Setup.GetValue(EFlag.BlockWhisper));
            }
            finally
            {
                Play.Stop();
            }
        }

        // In the field the back key closes the open window first; with none open it opens the exit
        // popup, whose back button is its cancel; its select button takes the player to the lobby.
        [Fact]
        public void BackKeyOpensTheExitPopup()
        {
            Isolated.Run(typeof(PlayerScreensTests), nameof(BackKey));
        }

        private static void BackKey()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("OptionMenu/Button");
                Play.Until(() => null != Field().NewOption, "the option window");
                Play.Key(KeyCode.Escape);
                Play.Until(() => null == Field().NewOption, "the option window closed");
                Assert.Null(Field().ExitPopup);

                Play.Key(KeyCode.Escape);
                Play.Until(() => null != Field().ExitPopup && null != Field().ExitPopup.Control, "the exit popup");
                Play.Key(KeyCode.Escape);
                Play.Until(() => null == Field().ExitPopup, "the exit popup closed");

                Play.Key(KeyCode.Escape);
                Play.Until(() => null != Field().ExitPopup && null != Field().ExitPopup.Control, "the exit popup again");
                Play.Tap("SelectButton");
                Play.Until(() => null != NGameObject.NObject.Static.Instance.Lobby && null == Field(), "the lobby");
                Assert.True(Play.ServerSaid("QA_ReturnLobby"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The old option's nation button lists the settings' nations; its channel button lists the
        // channels of the player's server group; the move button with no channel chosen only says
        // so; with the second channel chosen the player moves there and plays on in the field.
        [Fact]
        public void ChannelChangeMovesToAnotherChannel()
        {
            Isolated.Run(typeof(PlayerScreensTests), nameof(ChannelChange));
        }

        private static void ChannelChange()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("OptionMenu/Button");
                Play.Until(() => null != Field().NewOption && null != Field().NewOption.Control, "the option window");
                Play.Tap("BtnOldOption");
                Play.Until(() => null != Field().Option && null != Field().Option.Control, "the old option window");
                Play.Tap("openNationButton");
                var nation = Field().Option.Control.nationPopupMenu.scroll.ListItem[0].Item as NGameObject.NControl.NOption.PopupItem;
                Assert.Equal("Develop", nation.label.text);
                Play.Tap("selectChannelButton");
                Play.Until(() => null != Field().SelectChannel && null != Field().SelectChannel.Control, "the channel window");
                var channel = Field().SelectChannel;
                Assert.Equal("Channel 1", channel.Control.ConnectedChannel.Label.text);

                Play.Tap("MoveButton");
                Play.Until(() => MessageShown("Choose a channel to move to."), "the choose a channel message");
                Assert.False(Play.ServerSaid("CN_ChannelAway"));

                Play.Tap("item index:1");
                Assert.True(channel.IsSelect);
                Play.Tap("MoveButton");
                Play.Until(() => null == Field().SelectChannel && Logic.Static.Entity.User.Sync && 2 == Logic.Static.Entity.GameServer.ConnectedChannel.ChannelIndex, "the field in channel 2");
                Assert.True(Play.ServerSaid("CN_ChannelAway: Hero1 from channel 1 to channel 2"));
                Assert.True(Play.ServerSaid("CN_JoinLobby: Hero1 joins world 1"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The inventory's stat button opens the stat window with the player's job, name and
        // figures (its speed from the job's); a second tap opens no second window, and the back
        // key closes it.
        [Fact]
        public void StatWindowShowsThePlayer()
        {
            Isolated.Run(typeof(PlayerScreensTests), nameof(StatWindow));
        }

        private static void StatWindow()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("InvenMenu/Button");
                Play.Until(() => null != Field().Bag && null != Field().Bag.Control, "the inventory");
                Play.Tap("suit/SwapButton");
                Play.Until(() => null != Field().Stat && null != Field().Stat.Control, "the stat window");
                var stat = Field().Stat;
                var row = stat.Control.StatList.ListItem[0].Item as NGameObject.NControl.NStat.StatListItem;
                Assert.Equal("Warrior", stat.Control.ClassName.Label.text);
                Assert.Equal("80%", row.EtcType.Speed.Label.text);
                Assert.Equal("0", row.AttackType.Attack.Label.text);

                Play.Tap("suit/SwapButton");
                Play.Wait(10);
                Assert.Same(stat, Field().Stat);
                Play.Key(KeyCode.Escape);
                Play.Until(() => null == Field().Stat, "the stat window closed");
                Assert.NotNull(Field().Suit);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The main interface's menu button opens the menu window; its option entry opens the
        // option window and closes the menu, which opens again when the option window closes;
        // the menu's back button closes it for good.
        [Fact]
        public void MenuOpensTheOptionWindow()
        {
            Isolated.Run(typeof(PlayerScreensTests), nameof(MenuOption));
        }

        private static void MenuOption()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var menu = Field().Menu.Control;
                Assert.False(menu.gameObject.activeSelf);
                Play.Tap("MenuButton");
                Assert.True(menu.gameObject.activeSelf);
                Play.Tap("Option/Button");
                Play.Until(() => null != Field().NewOption && null != Field().NewOption.Control, "the option window");
                Assert.False(menu.gameObject.activeSelf);
                Play.Key(KeyCode.Escape);
                Play.Until(() => null == Field().NewOption, "the option window closed");
                Assert.True(menu.gameObject.activeSelf);
                Play.Tap("BackButton");
                Assert.False(menu.gameObject.activeSelf);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The connection drops in the field: the reconnect popup shows while the client logs in
        // again and returns with its character; back in the field, the popup closes.
        [Fact]
        public void ReconnectPopupShowsWhileTheFieldReconnects()
        {
            Isolated.Run(typeof(PlayerScreensTests), nameof(Reconnect));
        }

        private static void Reconnect()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Logic.Static.Infra.TryDisconnect(Logic.Static.Entity.Channel, "the network drops");
                Play.Until(() => null != Field().ReconnectPopup && null != Field().ReconnectPopup.Control, "the reconnect popup");
                Play.Until(() => null == Field().ReconnectPopup && Logic.Static.Entity.User.Sync, "the field again");
                Assert.True(Play.ServerSaid("QA_SelectCharacterNo: Hero1 joins world 1"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
