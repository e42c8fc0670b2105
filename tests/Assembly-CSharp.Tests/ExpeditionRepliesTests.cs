using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ExpeditionRepliesTests
    {
        private static NGameObject.NObject.Field OpenRoom()
        {
            Play.EnterField("Hero1");
            var field = NGameObject.NObject.Static.Instance.Field;
            Play.OpenQuickContents();
            Play.Tap("ExpeditionSlot/Button");
            Play.Until(() => null != field.Expedition?.Control, "the info popup");
            Play.Tap("BtnCreate");
            Play.Until(() => null != field.ExpeditionWaitRoom?.Control, "the wait room");
            Play.Wait(60);
            return field;
        }

        private static bool Shown(NGameObject.NObject.Field field, string text)
        {
            return field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == text);
        }

        // The master's private room opened to all shows the public room with its start countdown,
        // which the extend button puts off; a second change of the room, public now, changes nothing.
        [Fact]
        public void PublicRoomAndItsExtend()
        {
            Isolated.Run(typeof(ExpeditionRepliesTests), nameof(PublicRoom));
        }

        private static void PublicRoom()
        {
            Play.Start(true);
            try
            {
                var field = OpenRoom();
                var control = field.ExpeditionWaitRoom.Control;
                Play.Tap("PrivateRoom/BtnRoomChange");
                Play.Tap("BtnRoomChangeConfirm");
                Play.Until(() => control.PublicRoomGameObject.activeSelf && !control.PrivateRoomGameObject.activeSelf, "the public room");
                Assert.True(Shown(field, "The room is open to all now."));
                Assert.True(Play.ServerSaid("CN_RoomChange: Hero1 opens its expedition room to all (1 in it), start in 60 s"));
                Assert.Equal("60", control.PublicRoom.TextBtnSecond.Label.text);

                Play.Tap("PublicRoom/BtnExtend");
                Play.Until(() => int.Parse(control.PublicRoom.TextBtnSecond.Label.text) > 100, "the start put off");
                Assert.True(int.Parse(control.PublicRoom.TextSecond.Label.text) > 100);

                Play.Tap("BtnRoomChangeConfirm");
                Play.Until(() => Play.ServerSaid("CN_RoomChange: Hero1 has no private expedition room of its own to open"), "the second change ignored");
                Assert.True(control.PublicRoomGameObject.activeSelf);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
