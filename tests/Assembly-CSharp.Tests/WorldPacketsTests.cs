/*
 * Walks Hero1 through the star force field tutorial, warps into the deep field and taps the rune
 * there, checking that the server logs the touch and the player gains the ExpPotionBuff buff. The
 * first tap on the field slot opens the tutorial's entry, which must be confirmed and tapped
 * through until no subject is active; only the second tap on the slot opens the warp list.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class WorldPacketsTests
    {
        // The star force field's rune (a Dummy row of Npc.Rune), tapped on its body, asks the
        // server, which puts the rune's buff on the player.
        [Fact]
        public void TheStarForceFieldsRuneTouchedBuffsThePlayer()
        {
            Isolated.Run(typeof(WorldPacketsTests), nameof(RuneTouch));
        }

        private static void RuneTouch()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("JumpButton");
                Play.Wait(30);
                Play.Tap("StarForceFieldSlot/Button");
                Play.Until(() => null != field.SystemTutorialEntryPopup?.Control, "the tutorial's entry");
                Play.Tap("systemtutorialentrypopup(Clone)/ConfirmButton");
                Play.Until(() => null != field.SystemTutorialUI?.Control, "the tutorial");
                Play.Tap("TouchScreen");
                Play.Wait(30);
                Play.Tap("TouchScreen");
                Play.Until(() => null == field.SystemTutorial.ActiveSubject, "the tutorial done");
                Play.OpenQuickContents();
                Play.Tap("StarForceFieldSlot/Button");
                Play.Until(() => null != field.StarForceFieldWarpPopup?.Control, "the warp list");
                var rows = field.StarForceFieldWarpPopup.Control.GetComponentsInChildren<NGameObject.NControl.NStarForceFieldWarpPopup.StarForceFieldWarpPopupItem>();
                // Array.Find picks the row by its label text; with no such row it returns null and
                // reading SlotButton throws, failing the test.
                UnityEngine.Input.Tap(System.Array.Find(rows, row => "<★>Deep Star Force Field" == row.TextFieldName.Label.text).SlotButton.gameObject);
                Play.Until(() => null != field.StarForceFieldWarpConfirmPopup?.Control, "the question");
                Play.Tap("starforcefieldwarpconfirmpopup(Clone)/ConfirmButton");
                // The user's Sync flag is awaited along with the world code, so the rune is looked
                // for only after the new world is synchronized.
                Play.Until(() => "StarForceField02" == field.World.Flyweight?.Code && Logic.Static.Entity.User.Sync, "the star force field");

                Play.Until(() => null != UnityEngine.GameObject.Find("Rune"), "the rune");
                Play.Tap("Rune");
                // The buff is found by its flyweight code in the player's buff list, and the
                // server must also have logged the touch.
                Play.Until(() => field.PC.BuffManager.BuffList.Exists(buff => "ExpPotionBuff" == buff.LogicBuff.Flyweight.Code), "the rune's buff");
                Assert.True(Play.ServerSaid("QA_RuneTouch: Hero1 touches rune"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
