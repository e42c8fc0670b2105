using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class SkillRepliesTests
    {
        private static void Tap(UnityEngine.GameObject target)
        {
            UnityEngine.Input.Tap(target);
            Play.Wait(2);
        }

        // The skill menu's regist slots: the skill registered on a second slot leaves the first
        // (the client clears it and tells the server), and in the unregist mode a slot's skill is
        // taken off; an empty slot's unregist sends nothing.
        [Fact]
        public void QuickSlotSkillIsMovedAndTakenOff()
        {
            Isolated.Run(typeof(SkillRepliesTests), nameof(ClearQuickSlot));
        }

        private static void ClearQuickSlot()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Until(() => null != Logic.Static.Entity.User.SkillDeck.SearchRoot(22202), "the job's skill learned");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("SkillMenu/Button");
                Play.Until(() => null != field.SkillMenu && null != field.SkillMenu.Control, "the skill menu");
                var control = field.SkillMenu.Control;
                var slots = Logic.Static.Entity.User.QuickSlot.SkillTree;
                Tap(control.IconPanel.IconList[0].Btn.gameObject);
                Tap(control.RegistSlots[0].BtnRegist.gameObject);
                Play.Until(() => slots.ContainsKey(0), "the skill on quick slot 0");
                Tap(control.RegistSlots[1].BtnRegist.gameObject);
                Play.Until(() => slots.ContainsKey(1) && !slots.ContainsKey(0), "the skill moved to quick slot 1");
                Assert.True(Play.ServerSaid("CN_ClearQuickSlot: Hero1 takes skill 22202 off quick slot 0, 0 left on slots"));

                Tap(control.BtnChangeMode.gameObject);
                Tap(control.RegistSlots[0].BtnUnregist.gameObject);
                Tap(control.RegistSlots[1].BtnUnregist.gameObject);
                Assert.Empty(slots);
                Assert.Null(control.RegistSlots[1].Flyweight);
                Assert.True(Play.ServerSaid("CN_ClearQuickSlot: Hero1 takes skill 22202 off quick slot 1, 0 left on slots"));
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("CN_ClearQuickSlot")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
