/*
 * These tests drive the client through the elite dungeon flow: the lobby, the wait room and a run.
 * Each Fact passes its private body to Isolated.Run by type and nameof. Each body calls
 * Play.Start, enters the field as Hero1, and ends in a finally block that calls Play.Stop, so a
 * failed assertion still stops the session. CreateRoom is shared by the wait-room and run cases,
 * and the run case calls it a second time once the ticket is spent. Checks read the Field's UI
 * objects and the server's log lines, so every expected string must match the server's wording
 * exactly.
 */
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class EliteTests
    {
        // The quick contents' elite dungeon opens the elite lobby: the Elite sheet's dungeons, the
        // one the player's level fits chosen with its boss and the day's tickets, the one above the
        // level locked; choosing the locked one hides the create and enter buttons.
        [Fact]
        public void TheEliteLobbyListsTheDungeonsAndLocksTheOneAboveTheLevel()
        {
            // The body is located through its name, so renaming Lobby only stays in step because
            // nameof is used.
            Isolated.Run(typeof(EliteTests), nameof(Lobby));
        }

        private static void Lobby()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("EliteDungeonSlot/Button");
                // The && order matters: DungeonList is only read once the lobby and its control
                // exist, and the wait ends only when both rows are built.
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control && 2 == field.EliteDungeon.Control.DungeonList.ListItem.Count, "the elite lobby");
                // One ticket is the day's starting count; the run case expects this same line to
                // read 0 after a start.
                Assert.True(Play.ServerSaid("CQ_OpenElite: Hero1 opens the elite dungeons with 1 ticket(s)"));

                NGameObject.NControl.EliteDungeon lobby = field.EliteDungeon.Control;
                // Each list item's Item is cast to DungeonInfo. The checks rely on the list order:
                // rows[0] is the dungeon the level fits and rows[1] is the locked one.
                var rows = lobby.DungeonList.ListItem.Select(item => (NGameObject.NControl.NEliteDungeon.DungeonInfo)item.Item).ToList();
                Assert.True(rows[0].SelectMark.activeSelf);
                Assert.False(rows[0].DisableSet.activeSelf);
                Assert.True(rows[1].DisableSet.activeSelf);
                // The locked row shows its level requirement as text instead of being hidden.
                Assert.Equal("Lv.30 or higher", rows[1].TextLevel.Label.text);
                Assert.Equal("Snail Cave", lobby.Name.Label.text);
                Assert.Equal("King Snail", lobby.BossName.Label.text);
                Assert.Equal("x 1", lobby.Challenge.Label.text);
                Assert.True(lobby.BtnCreate.gameObject.activeSelf);

                // The locked row is still selectable. Selecting it moves the mark and the name,
                // but the create and enter buttons hide and the disabled create object shows
                // instead.
                UnityEngine.Input.Tap(rows[1].BtnDungeonInfo.gameObject);
                // These checks are not polled, so the tap is given a short wait to be handled
                // first.
                Play.Wait(5);
                Assert.True(rows[1].SelectMark.activeSelf);
                Assert.Equal("Golem Temple", lobby.Name.Label.text);
                Assert.False(lobby.BtnCreate.gameObject.activeSelf);
                Assert.False(lobby.BtnEnter.gameObject.activeSelf);
                Assert.True(lobby.BtnCreateDisableObject.activeSelf);
            }
            finally
            {
                Play.Stop();
            }
        }
    
        // The lobby's create takes the player into the dungeon's wait room world with the private
        // room; its master's exit, confirmed, brings the player back to the field.
        [Fact]
        public void ARoomCreatedInTheLobbyIsAWaitRoomLeftByItsExit()
        {
            Isolated.Run(typeof(EliteTests), nameof(WaitRoom));
        }

        /// <summary>
        /// This helper needs the player already in the field. It opens the lobby the same way Lobby
        /// does and creates a room with the dungeon selected by default. It returns only once three
        /// things hold: the world code is EliteWait01, the wait room control exists, and the master
        /// view is active, which means the player is the room's master.
        /// </summary>
        private static NGameObject.NObject.Field CreateRoom()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Play.OpenQuickContents();
            Play.Tap("EliteDungeonSlot/Button");
            Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control && 2 == field.EliteDungeon.Control.DungeonList.ListItem.Count, "the elite lobby");
            Play.Tap("elitedungeon(Clone)/BtnCreate");
            // The ?. on Flyweight keeps the wait from throwing while the world is being swapped.
            Play.Until(() => "EliteWait01" == field.World.Flyweight?.Code && null != field.EliteWaitRoom && null != field.EliteWaitRoom.Control
                && field.EliteWaitRoom.Control.PrivateRoom.MasterObject.activeSelf, "the wait room");
            return field;
        }

        private static void WaitRoom()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = CreateRoom();
                // Moving into the wait room closes the lobby, so its object is gone.
                Assert.Null(field.EliteDungeon);
                // The dungeon, wait room world and place numbers are only compared as text in the
                // server's line.
                Assert.True(Play.ServerSaid("CQ_Create: Hero1 creates a room of elite dungeon 27701: wait room world 27720, place 27721"));

                Play.Tap("PrivateRoom/BtnMasterExit");
                // The master's exit only shows the confirm object; nothing leaves until
                // Exit/BtnConfirm is tapped.
                Assert.True(field.EliteWaitRoom.Control.ExitObject.activeSelf);
                Play.Tap("Exit/BtnConfirm");
                // The return counts as done only when both hold: the world code is back to Field01
                // and the wait room object is gone.
                Play.Until(() => "Field01" == field.World.Flyweight?.Code && null == field.EliteWaitRoom, "the field again");
                Assert.True(Play.ServerSaid("CQ_ReturnPosition: Hero1 returns from the elite wait room to world 1"));
            }
            finally
            {
                Play.Stop();
            }
        }
    
        // The room's start spends the day's ticket and takes the player into the dungeon's world
        // among its monsters; the main interface's elite exit, confirmed, brings it back. With the
        // ticket spent, the next room's start is refused and the player stays in the wait room.
        [Fact]
        public void ARunCostsTheDaysTicketAndIsLeftByTheEliteExit()
        {
            Isolated.Run(typeof(EliteTests), nameof(Run));
        }

        private static void Run()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = CreateRoom();
                Play.Tap("PrivateRoom/BtnStart");
                Play.Until(() => "EliteSnail01" == field.World.Flyweight?.Code && null == field.EliteWaitRoom, "the dungeon's world");
                Assert.True(Play.ServerSaid("CQ_Start: Hero1 starts elite dungeon 27701 (world 27722), 0 ticket(s) left"));
                // The monsters' line comes some time after the world change, so it is polled
                // rather than asserted once.
                Play.Until(() => Play.ServerSaid("Hero1 meets 2 monsters and drops"), "the dungeon's monsters");

                Play.Tap("EliteExitButton");
                // The popup must exist before its confirm button can be found by path.
                Play.Until(() => null != field.EliteExitPopup && null != field.EliteExitPopup.Control, "the exit popup");
                Play.Tap("eliteexitpopup(Clone)/BtnConfirm");
                Play.Until(() => "Field01" == field.World.Flyweight?.Code, "the field again");
                Assert.True(Play.ServerSaid("CQ_Respawn: Hero1 leaves elite dungeon 27701 for world 1"));

                // The wait lets the return settle before the lobby is opened again.
                Play.Wait(30);
                CreateRoom();
                // The lobby now reports 0 tickets, because the first start spent the only one.
                Assert.True(Play.ServerSaid("CQ_OpenElite: Hero1 opens the elite dungeons with 0 ticket(s)"));
                Play.Tap("PrivateRoom/BtnStart");
                // The refusal only shows in the server's line.
                Play.Until(() => Play.ServerSaid("CQ_Start: refused, Hero1 has no elite ticket left"), "the refused start");
                // The player staying put can only be shown after some time has passed, so the
                // checks below follow a fixed wait.
                Play.Wait(30);
                Assert.Equal("EliteWait01", field.World.Flyweight.Code);
                Assert.NotNull(field.EliteWaitRoom);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
