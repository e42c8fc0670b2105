/*
 * Checks three screen buttons by driving the game. The first is the character select's blessing
 * button, reached by logging in and creating Hero1 through the lobby's race, customize and
 * nickname steps. The second is the field's buff panel toggle, and the third is the road map's
 * dummy auto move button, which answers with a system message. Each scenario runs by name through
 * Isolated.Run and stops play in a finally block. Play.Start is inside the try, so a start that
 * throws is stopped as well.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ScreenButtonsTests
    {
        // The character select's blessing button opens the lobby's blessing popup once, however
        // often it is tapped, and the popup's close button closes it.
        [Fact]
        public void TheCharacterSelectsBlessingButtonOpensTheBlessingPopup()
        {
            Isolated.Run(typeof(ScreenButtonsTests), nameof(OpenBlessing));
        }

        private static void OpenBlessing()
        {
            try
            {
                Play.Start(true);
                // Login is tapped only once the title has reached its server join state.
                Play.Until(() => StartTests.TitleState() is NGameProcess.NTitle.NState.ServerJoin, "the title's server join");
                Play.Tap("LoginButton");
                Play.Until(() => null != UnityEngine.GameObject.Find("BigSizeItem/FrameButton"), "the group list");
                Play.Tap("BigSizeItem/FrameButton");
                // The first channel row's button is taken after the first group frame is chosen.
                Play.Tap("ChannelList/List/ScrollView/Item(Clone)/Button");
                Play.Tap("JoinPopup/JoinButton");
                Play.Until(() => null != UnityEngine.GameObject.Find("RaceSelect(Clone)/CreateButton"), "the lobby's race choice");
                Play.Tap("RaceSelect(Clone)/CreateButton");
                Play.Until(() => null != UnityEngine.GameObject.Find("CharacterCreate2(Clone)/Human/CustomizeDialog/ConfirmButton"), "the customize dialog");
                Play.Tap("CharacterCreate2(Clone)/Human/CustomizeDialog/ConfirmButton");
                Play.Until(() => null != UnityEngine.GameObject.Find("CharacterCreate2(Clone)/Human/NickNameDialog/ConfirmButton"), "the nickname dialog");
                Play.Tap("CharacterCreate2(Clone)/Human/NickNameDialog/NickNameInputButton");
                Play.Type("Hero1");
                Play.Tap("CharacterCreate2(Clone)/Human/NickNameDialog/ConfirmButton");
                NGameObject.NObject.Lobby lobby = NGameObject.NObject.Static.Instance.Lobby;
                // The wait ends when the character select has a selected item, so the blessing
                // button is tapped on the select screen.
                Play.Until(() => null != lobby.CharacterSelect.Control.SelectedItem, "the new character selected");

                Play.Tap("BlessingInfo/Button");
                Play.Until(() => null != lobby.Blessing && null != lobby.Blessing.Control, "the blessing popup");
                var popup = lobby.Blessing;
                // A second tap while the popup is open must not create another popup.
                Play.Tap("BlessingInfo/Button");
                Play.Wait(10);
                // The same popup instance and a single Blessing component in the scene show that
                // the second tap opened nothing new.
                Assert.Same(popup, lobby.Blessing);
                Assert.Single(UnityEngine.Object.FindObjectsOfType<NGameObject.NControl.Blessing>());

                Play.Tap("blessing(Clone)/CloseButton");
                Play.Until(() => null == lobby.Blessing, "the blessing popup closed");
            }
            finally
            {
                Play.Stop();
            }
        }

        // The main interface's buff panel starts closed; its toggle opens it and closes it again.
        [Fact]
        public void TheBuffPanelsToggleOpensAndClosesIt()
        {
            Isolated.Run(typeof(ScreenButtonsTests), nameof(ToggleBuffPanel));
        }

        private static void ToggleBuffPanel()
        {
            try
            {
                Play.Start(true);
                Play.EnterField("Hero1");
                var panel = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.BuffPanel;
                // The panel must start hidden, so the first toggle can be seen opening it.
                Assert.False(panel.Panel.activeSelf);
                Play.Tap("BuffPanel/ToggleButton");
                Play.Until(() => panel.Panel.activeSelf, "the buff panel");
                Play.Tap("BuffPanel/ToggleButton");
                Play.Until(() => !panel.Panel.activeSelf, "the buff panel closed");
            }
            finally
            {
                Play.Stop();
            }
        }

        // The road map's dummy auto move button, shown while no auto move is offered (the map opens
        // on the player's own region), tells why.
        [Fact]
        public void TheRoadMapsDummyAutoMoveButtonTellsWhyItCannotMove()
        {
            Isolated.Run(typeof(ScreenButtonsTests), nameof(TouchAutoMoveDummy));
        }

        /// <summary>
        /// Returns the first system message's label text, or null while no message is shown. A wait
        /// on it therefore keeps going until a message appears.
        /// </summary>
        private static string Message()
        {
            var items = NGameObject.NObject.Static.Instance.Field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>();
            return 0 < items.Length ? items[0]._text.Label.text : null;
        }

        private static void TouchAutoMoveDummy()
        {
            try
            {
                Play.Start(true);
                Play.EnterField("Hero1");
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Play.Tap("MapButton");
                Play.Until(() => null != UnityEngine.GameObject.Find("AutoMoveButtonDummy"), "the road map's dummy auto move");
                Play.Wait(30);
                // The map is given 30 frames after the dummy appears before the dummy is tapped.
                Play.Tap("AutoMoveButtonDummy");
                Play.Until(() => Message() == "You are in this region now.", "the current region message");
                // The real auto move button is not found, only its dummy, because the map opened
                // on the player's own region.
                Assert.Null(UnityEngine.GameObject.Find("AutoMoveButton"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
