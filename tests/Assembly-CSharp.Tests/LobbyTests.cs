using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class LobbyTests
    {
        // The title's events while the test logs in through the protocol states (the title's own
        // login and move to the lobby are not yet joined); the lobby join starts the lobby scene.
        public class TitleEvents : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.Name == "OnJoinLobby")
                {
                    typeof(NHandler.Main).Assembly.GetType("NGameProcess.NLobby.Facade").GetMethod("Start").Invoke(null, null);
                }
                return null;
            }
        }

        private const string Create = "CharacterCreate2(Clone)/Human/";

        // A new guest account in the lobby: with no character yet the race choice opens; its
        // create button leads to the customize dialog (the cloth row's next choice picked) and its
        // confirm to the nickname dialog.
        private static void ToTheNickname()
        {
            Play.Start(true);
            Play.Until(() => StartTests.TitleState() is NGameProcess.NTitle.NState.ServerJoin, "the title's server join");
            Logic.NEvent.Static.Base = DispatchProxy.Create<Logic.NEvent.IBase, TitleEvents>();
            Logic.NEvent.Static.Login = DispatchProxy.Create<Logic.NEvent.ILogin, TitleEvents>();
            Logic.NEvent.Static.GameJoin = DispatchProxy.Create<Logic.NEvent.IGameJoin, TitleEvents>();
            Logic.NEvent.Static.GameResult = DispatchProxy.Create<Logic.NEvent.IGameResult, TitleEvents>();
            Logic.NEvent.Static.GameWorld = DispatchProxy.Create<Logic.NEvent.IGameWorld, TitleEvents>();
            NGameProcess.NTitle.NFunction.ServerJoin.IDLogin("lobby" + DateTime.Now.Ticks);
            Play.Until(() => Logic.Static.Entity.GameServer.GroupTree.Count > 0, "the login");
            Logic.NPerform.NLogin.QA_Away.Send(1);
            Play.Until(() => null != GameObject.Find("RaceSelect(Clone)/CreateButton"), "the lobby's race choice");

            Play.Tap("RaceSelect(Clone)/CreateButton");
            Play.Until(() => null != GameObject.Find(Create + "CustomizeDialog/ConfirmButton"), "the customize dialog");
            Play.Tap(Create + "CustomizeDialog/Next4");
            Play.Tap(Create + "CustomizeDialog/ConfirmButton");
            Play.Until(() => null != GameObject.Find(Create + "NickNameDialog/ConfirmButton"), "the nickname dialog");
        }

        private static bool Shown(string text)
        {
            return Array.Exists(UnityEngine.Object.FindObjectsOfType<UILabel>(), label => label.text == text);
        }

        // The player types a nickname and confirms: the server stand-in creates the character in
        // the chosen cloth's suite, and the lobby lists and selects it.
        [Fact]
        public void ANewCharacterIsCreatedAndListed()
        {
            Isolated.Run(typeof(LobbyTests), nameof(CreateACharacter));
        }

        private static void CreateACharacter()
        {
            try
            {
                ToTheNickname();
                Play.Tap(Create + "NickNameDialog/NickNameInputButton");
                Play.Type("Hero1");
                Play.Tap(Create + "NickNameDialog/ConfirmButton");
                NGameObject.NObject.Lobby lobby = NGameObject.NObject.Static.Instance.Lobby;
                Play.Until(() => null != lobby.CharacterSelect.Control.SelectedItem, "the new character selected");
                Assert.Equal("Hero1", lobby.CharacterSelect.Control.NickNameText.Label.text);
                Assert.False(lobby.CharacterCreate2.Control.gameObject.activeInHierarchy);
                Assert.True(Play.ServerSaid("QA_CreateCharacter: Hero1"));
                Assert.Contains(Play.ServerLines, line => line.Contains("wearing cloth 29201: 29211"));
                // The listed character writes out its view, though it has no action or actor.
                var xml = new System.Text.StringBuilder();
                using (var writer = System.Xml.XmlWriter.Create(xml))
                {
                    Logic.Static.Entity.Account.CharacterTree.Values.First().character.Serialize(writer);
                }
                Assert.Contains("char_name=\"Hero1\"", xml.ToString());
            }
            finally
            {
                Play.Stop();
            }
        }

        // Confirming with no nickname sends nothing and shows the game's message.
        [Fact]
        public void AnEmptyNicknameIsRefusedWithTheGamesMessage()
        {
            Isolated.Run(typeof(LobbyTests), nameof(ConfirmNoNickname));
        }

        private static void ConfirmNoNickname()
        {
            try
            {
                ToTheNickname();
                Play.Tap(Create + "NickNameDialog/ConfirmButton");
                Play.Wait(5);
                Assert.True(Shown(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("CharacterCreate_EmptyNickName")));
                Assert.Empty(Logic.Static.Entity.Account.CharacterTree);
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("QA_CreateCharacter"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
