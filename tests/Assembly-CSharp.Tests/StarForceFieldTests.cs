/*
 * Drives the running client through the star force field quick-content slot, end to end. Warp
 * first clears the slot's tutorial, then opens the slot from the elite wait room, where only a
 * message comes back. It then returns to Field01 and opens the slot again to read the warp list
 * and confirm the deep field's row. Each step waits on the shared Field object's popups or on the
 * current world's code before it taps the next button.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class StarForceFieldTests
    {
        // After its tutorial the quick contents' star force field slot lists the worlds that need
        // star force, and a row's warp, confirmed, takes the player there; from a world that is no
        // field (the elite wait room) the slot only says so.
        [Fact]
        public void TheSlotWarpsFromAFieldToTheChosenStarForceField()
        {
            // Isolated.Run is handed the class and the name of the private static Warp method that
            // holds the whole scenario.
            Isolated.Run(typeof(StarForceFieldTests), nameof(Warp));
        }

        /// <summary>
        /// Opens the quick contents and taps the star force field slot; the field argument is not
        /// read.
        /// </summary>
        private static void OpenSlot(NGameObject.NObject.Field field)
        {
            Play.OpenQuickContents();
            Play.Tap("StarForceFieldSlot/Button");
        }

        private static void Warp()
        {
            // Every Play.Start here is paired with the Play.Stop in finally, so a failed wait
            // still ends the session.
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("MenuButton");
                Play.Tap("QuickContent/Button");
                Play.Tap("JumpButton");
                Play.Wait(30);
                Play.Tap("StarForceFieldSlot/Button");
                // The first tap on the slot opens the tutorial's entry popup, not the warp list,
                // so the tutorial has to be confirmed and tapped through first.
                Play.Until(() => null != field.SystemTutorialEntryPopup?.Control, "the tutorial's entry");
                Play.Tap("systemtutorialentrypopup(Clone)/ConfirmButton");
                Play.Until(() => null != field.SystemTutorialUI?.Control, "the tutorial");
                Play.Tap("TouchScreen");
                Play.Wait(30);
                Play.Tap("TouchScreen");
                Play.Until(() => null == field.SystemTutorial.ActiveSubject, "the tutorial done");

                Play.Tap("MenuButton");
                Play.Tap("QuickContent/Button");
                Play.Tap("EliteDungeonSlot/Button");
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control, "the elite lobby");
                Play.Tap("elitedungeon(Clone)/BtnCreate");
                // The wait room counts as reached only when the world's code is EliteWait01 and
                // its control exists.
                Play.Until(() => "EliteWait01" == field.World.Flyweight?.Code && null != field.EliteWaitRoom && null != field.EliteWaitRoom.Control, "the elite wait room");
                OpenSlot(field);
                // Only the newest system message item, index 0, is compared with the expected
                // text.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "The star force field can be entered only from a field.", "the not a field message");
                Assert.Null(field.StarForceFieldWarpPopup);
                Play.Tap("PrivateRoom/BtnMasterExit");
                Play.Tap("Exit/BtnConfirm");
                // Waiting for User.Sync as well as Field01 lets the next slot tap run against the
                // player's synced state.
                Play.Until(() => "Field01" == field.World.Flyweight?.Code && Logic.Static.Entity.User.Sync, "the field again");

                OpenSlot(field);
                Play.Until(() => null != field.StarForceFieldWarpPopup && null != field.StarForceFieldWarpPopup.Control, "the warp list");
                // Only rows whose button has a handler count as listed fields; exactly two are
                // expected.
                var rows = System.Array.FindAll(field.StarForceFieldWarpPopup.Control.GetComponentsInChildren<NGameObject.NControl.NStarForceFieldWarpPopup.StarForceFieldWarpPopupItem>(), row => null != row.SlotButton.Handler);
                Assert.Equal(2, rows.Length);
                var deep = System.Array.Find(rows, row => "<★>Deep Star Force Field" == row.TextFieldName.Label.text);
                Assert.NotNull(System.Array.Find(rows, row => "<★>Star Force Field" == row.TextFieldName.Label.text));
                Assert.Equal("★30", deep.TextNeedStarForceCount.Label.text);
                Assert.Equal("Hard", deep.TextDifficulty.Label.text);
                // The deep row's own button object is tapped, so the choice does not depend on the
                // order of the rows.
                UnityEngine.Input.Tap(deep.SlotButton.gameObject);
                Play.Until(() => null != field.StarForceFieldWarpConfirmPopup && null != field.StarForceFieldWarpConfirmPopup.Control, "the question");
                Play.Tap("starforcefieldwarpconfirmpopup(Clone)/ConfirmButton");
                Play.Until(() => "StarForceField02" == field.World.Flyweight?.Code && Logic.Static.Entity.User.Sync, "the star force field");
                // The server's log line ties the warp to star force 30, the same need the row
                // showed.
                Assert.True(Play.ServerSaid("QA_StarForceFieldTeleport: Hero1 warps to star force field 29013 (star force 30) at place 29014"));
                Assert.Null(field.StarForceFieldWarpPopup);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
