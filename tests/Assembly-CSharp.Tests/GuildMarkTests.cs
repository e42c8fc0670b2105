/*
 * Drives the client through creating a guild and changing its mark, checking both the window's
 * widgets and the lines the server logs. ChangeMark does the work between Play.Start and Play.Stop
 * and is handed to Isolated.Run by type and method name. LastMessage reads the system message on
 * screen, and Play.ServerLines and Play.ServerSaid let the test assert what reached the server.
 */
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GuildMarkTests
    {
        /// <summary>
        /// Reads the label of the first message item under the system message control, which the
        /// test takes as the latest message; with no item shown, indexing the empty array throws.
        /// </summary>
        private static string LastMessage(NGameObject.NObject.Field field)
        {
            return field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text;
        }

        // The guild leader's mark button opens the edit popup on the `Client.GuildMark` marks: its ok
        // with no mark chosen shows the game's message and sends nothing, a chosen mark becomes the
        // guild's (the server tells the members) and the window shows its icon.
        [Fact]
        public void TheLeaderChangesTheGuildMark()
        {
            Isolated.Run(typeof(GuildMarkTests), nameof(ChangeMark));
        }

        private static void ChangeMark()
        {
            // Stop sits in the finally block, so a failed assertion still ends the session started
            // here.
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("GuildMenu/Button");
                Play.Until(() => null != field.GuildMenu && null != field.GuildMenu.Control && field.GuildMenu.Control.SearchGroup.gameObject.activeSelf, "the guild window's search");
                Play.Tap("SearchGroup/CreateButton");
                Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the create popup");
                Play.Type("Dragons");
                Play.Tap("guildsearchpopup(Clone)/CreateGroup/CreateButton");
                var info = field.GuildMenu.Control.InfoGroup;
                Play.Until(() => info.gameObject.activeSelf && info.GuildName.Label.text == "Dragons", "the new guild shown");

                Play.Tap("EditMarkButton");
                Play.Until(() => null != field.GuildEditPopup && null != field.GuildEditPopup.Control && field.GuildEditPopup.Control.MarkEditGroup.gameObject.activeSelf, "the mark popup");
                // Ok is tapped before any mark is picked, so the popup must refuse on the client;
                // the next assertion confirms that no QA_ChangeMark line was logged.
                Play.Tap("MarkEditGroup/OkButton");
                Play.Until(() => LastMessage(field) == "Choose a mark.", "the empty mark message");
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("QA_ChangeMark"));

                // Picks the list item at index 1; the server line and the guild's guildMark both
                // give 29801 for it, and the info group's sprite name is that number after the
                // GuildMark prefix.
                Play.Tap("MarkList/DraggablePanel/item index:1");
                Play.Tap("MarkEditGroup/OkButton");
                Play.Until(() => Play.ServerSaid("QA_ChangeMark: Hero1 marks Dragons with mark 29801"), "the mark changed");
                Play.Until(() => LastMessage(field) == "The guild's mark is changed.", "the mark changed message");
                // Once the change is confirmed, the popup has been closed.
                Assert.Null(field.GuildEditPopup);
                Assert.Equal(29801, Logic.Static.Entity.User.Property.Guilder.Guild.guildMark);
                Assert.Equal("GuildMark29801", info.Mark.Sprite.spriteName);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
