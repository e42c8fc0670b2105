/*
 * Runs the friend follow flow end to end. Hero1 invites Hero2 through the user list, and Hero2's
 * client answers the friend request with an accept built from the request's number. Hero1 then
 * walks away and uses the follow popup twice. The first follow must be logged by the server, bring
 * Hero1 back within a pixel of its start and show the success object. The second, with the popup's
 * count at zero, must show the fail object, its message and the server's refusal. The field is
 * read once, since the scenario never leaves it.
 */
using System.Linq;
using Swift.Infra.Network.Packet;
using Xunit;
using Code = Logic.NProtocol.NCode;

namespace AssemblyCSharp.Tests
{
    public class FriendFollowTests
    {
        // Hero1 makes Hero2 a friend and walks off; the friends tab's follow button lists Hero2 in
        // the follow popup with the day's follow, whose confirm takes Hero1 back to where Hero2
        // stands and shows the result; with no follow left, the result shows the refusal.
        [Fact]
        public void AFriendIsFollowedOnceADay()
        {
            Isolated.Run(typeof(FriendFollowTests), nameof(Follow));
        }

        private static void Follow()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var second = PartyTests.Second.Enter("Hero2");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("FriendMenu/Button");
                Play.Until(() => null != field.UserList.Control && 1 == field.UserList.Control.UserListSet.UserListGroup.ListItem.Count, "Hero2 in the user list");
                Play.Tap("Item(Clone)/BtnSelect");
                Play.Tap("InfoSet/BtnFriendInvite");
                Play.Tap("FriendInvite/BtnConfirm");
                // Expect returns Hero2's incoming friend request; its first value is read as the
                // asker's number and sent back in the accept packet.
                Reader request = second.Expect(Code.Game.User.SN_FriendRequest);
                ulong askerNo;
                request.Read(out askerNo);
                Writer accept = new Writer(Code.Game.User.QA_FriendAccept);
                accept.Write(askerNo);
                second.Send(accept);
                // A friend entry must have data and be online before the follow popup is opened.
                Play.Until(() => Logic.Static.Entity.User.Friend.Tree.Values.Any(friend => null != friend.FriendData && friend.FriendData.Online), "Hero2 a friend, online");

                // The walk's pace is the clock's, so the button is held until Hero1 is well off (the
                // stand drops the fraction of a pixel it stood at).
                float start = field.PC.transform.position.x;
                Play.Hold("RightButton", () => field.PC.transform.position.x > start + 20);
                // The check asks for only 10 of the 20 pixels held for, so the stand's dropped
                // fraction cannot fail it: a hold ending at start plus 20.4 still passes.
                Assert.True(field.PC.transform.position.x > start + 10);

                Play.Tap("UserListSet/Tab/Friend");
                Play.Tap("FriendSet/BtnFriendFollow");
                // The follow popup object is kept and polled in place for both follows below.
                var popup = field.UserList.Control.UserListSet.UserListPopup.FriendFollow;
                Play.Until(() => popup.gameObject.activeSelf && 1 == popup.FriendList.Count, "the follow popup listing Hero2");
                // The count label reads "1" while the day's follow is still unused.
                Play.Until(() => "1" == popup.TextFollowCount.Label.text, "the day's follow");
                var row = popup.FriendList.ListItem[0].Item as NGameObject.NControl.NUserList.NPopup.NFriendFollow.FriendListItem;
                Assert.Equal("Hero2", row.TextName.Label.text);
                // The follow button sits in a list row, so it is tapped by object; the short wait
                // lets the confirm appear before its button is tapped by path.
                UnityEngine.Input.Tap(row.BtnFollow.gameObject);
                Play.Wait(2);
                Play.Tap("FriendFollowConfirm/BtnConfirm");
                Play.Until(() => Play.ServerSaid("QA_FriendFollow: Hero1 follows Hero2"), "the follow");
                // Success needs both Hero1 back within one pixel of its start, where Hero2 stands,
                // and the result's success object shown.
                Play.Until(() => System.Math.Abs(field.PC.transform.position.x - start) < 1 && null != field.FriendFollowResult && null != field.FriendFollowResult.Control
                    && field.FriendFollowResult.Control.FriendSuccessObject.activeSelf, "Hero1 beside Hero2, the result shown");
                Play.Tap("friendfollowresult(Clone)/BtnConfirm");

                // The popup is opened again from the friends tab, now expected to read "0".
                Play.Tap("FriendSet/BtnFriendFollow");
                Play.Until(() => popup.gameObject.activeSelf && "0" == popup.TextFollowCount.Label.text, "no follow left");
                UnityEngine.Input.Tap((popup.FriendList.ListItem[0].Item as NGameObject.NControl.NUserList.NPopup.NFriendFollow.FriendListItem).BtnFollow.gameObject);
                Play.Wait(2);
                Play.Tap("FriendFollowConfirm/BtnConfirm");
                Play.Until(() => null != field.FriendFollowResult && null != field.FriendFollowResult.Control && field.FriendFollowResult.Control.FriendFailObject.activeSelf, "the refusal shown");
                // The refusal's message text must match exactly.
                Assert.Equal("You have no friend follow left today.", field.FriendFollowResult.Control.TextMessage.Label.text);
                Assert.True(Play.ServerSaid("QA_FriendFollow: refused, Hero1 has no friend follow left today"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
