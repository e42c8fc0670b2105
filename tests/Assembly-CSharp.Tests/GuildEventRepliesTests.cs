using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GuildEventRepliesTests
    {
        private static string LastMessage(NGameObject.NObject.Field field)
        {
            return field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text;
        }

        // The guild search popup's number tab searches by the guild's number: a text that is no
        // number is refused with the game's message and nothing is sent, a number of no guild
        // lists none, and the guild's own number lists it.
        [Fact]
        public void AGuildIsFoundByItsNumber()
        {
            Isolated.Run(typeof(GuildEventRepliesTests), nameof(SearchByNumber));
        }

        private static void SearchByNumber()
        {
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
                var search = field.GuildMenu.Control.SearchGroup;

                Play.Tap("InfoGroup/SearchButton");
                Play.Tap("SearchGroup/SearchButton");
                Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the search popup");
                Play.Tap("TargetTab/GuildNo");
                Play.Tap("guildsearchpopup(Clone)/SearchGroup/InputButton");
                Play.Type("abc");
                Play.Tap("guildsearchpopup(Clone)/SearchGroup/SearchButton");
                Play.Until(() => LastMessage(field) == "Check the guild name or number you typed.", "the wrong text message");
                Assert.NotNull(field.GuildSearchPopup);

                Play.Tap("guildsearchpopup(Clone)/SearchGroup/InputButton");
                Play.Type("7");
                Play.Tap("guildsearchpopup(Clone)/SearchGroup/SearchButton");
                Play.Until(() => Play.ServerSaid("QA_SearchNo: Hero1 finds 0 guild(s) numbered 7") && 0 == search.SearchList.ListItem.Count, "no guild numbered 7");

                Play.Tap("SearchGroup/SearchButton");
                Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the search popup again");
                Play.Tap("TargetTab/GuildNo");
                Play.Tap("guildsearchpopup(Clone)/SearchGroup/InputButton");
                Play.Type("1");
                Play.Tap("guildsearchpopup(Clone)/SearchGroup/SearchButton");
                Play.Until(() => Play.ServerSaid("QA_SearchNo: Hero1 finds 1 guild(s) numbered 1") && 1 == search.SearchList.ListItem.Count, "the guild numbered 1");
                var row = search.SearchList.ListItem[0].Item as NGameObject.NControl.NGuildMenu.SearchListItem;
                Assert.Equal("Dragons", row.NameText.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
