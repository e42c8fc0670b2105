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
    
        // The totem skill's state is skipped with the attack button (its SkipWithButton): the
        // server ends the state it runs and answers; the attack button pressed after the state
        // uses the basic attack and skips nothing.
        [Fact]
        public void AttackButtonSkipsTheRunningSkillState()
        {
            Isolated.Run(typeof(SkillRepliesTests), nameof(SkipActivator));
        }

        private static void SkipActivator()
        {
            Play.Start(true);
            try
            {
                NGameObject.NObject.Field field = UseTotemSkill();
                Play.Tap("AttackButton", 1);
                Play.Until(() => Play.ServerSaid("CN_SkipActivator: Hero1 skips the state of skill 31400"), "the state skipped");

                Play.Until(() => NGameProcess.NField.NFunction.NActionType.ExtraSkill != field.PC.ActionNew.ExtraType, "the state over");
                Play.Wait(20);
                Play.Tap("AttackButton", 1);
                Play.Until(() => Play.ServerSaid("CN_UseBase: Hero1 uses skill 22201"), "the basic attack");
                Assert.Single(Play.ServerLines.FindAll(line => line.Contains("CN_SkipActivator")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A level 2 character (the old option's level up, then a channel move) learns the totem
        // skill and uses it with the down button, until its state runs.
        private static NGameObject.NObject.Field UseTotemSkill()
        {
            Play.EnterField("Hero1");
            Play.OpenConsole();
            Play.Tap("LevelupButton");
            Play.Until(() => 2 == Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value, "level 2");
            Play.Tap("selectChannelButton");
            Play.Wait(30);
            Play.Tap("item index:1");
            Play.Tap("MoveButton");
            Play.Until(() => null != Logic.Static.Entity.User.SkillDeck.SearchRoot(31400), "the totem skill learned");
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Play.Tap("RightButton", 2);
            Play.Wait(20);
            Play.Tap("DownButton");
            Play.Until(() => NGameProcess.NField.NFunction.NActionType.ExtraSkill == field.PC.ActionNew.ExtraType, "the totem skill's state");
            return field;
        }

        // The jump button pressed while the totem skill's state runs chooses its side (its
        // ChoiceWithButton) with the direction keys held (none here) instead of jumping; after
        // the state it jumps and chooses nothing.
        [Fact]
        public void JumpButtonChoosesForTheRunningSkillState()
        {
            Isolated.Run(typeof(SkillRepliesTests), nameof(ChoiceActivator));
        }

        private static void ChoiceActivator()
        {
            Play.Start(true);
            try
            {
                NGameObject.NObject.Field field = UseTotemSkill();
                Play.Tap("JumpButton");
                Play.Until(() => Play.ServerSaid("CN_ChoiceActivator: Hero1 chooses no side for skill 31400"), "the side chosen");
                Assert.False(field.PC.ActionNew.Stock.Jump.IsJumping);

                Play.Until(() => NGameProcess.NField.NFunction.NActionType.ExtraSkill != field.PC.ActionNew.ExtraType, "the state over");
                Play.Wait(20);
                Play.Tap("JumpButton");
                Play.Until(() => Play.ServerSaid("CN_JumpInLand: Hero1 jumps"), "the jump");
                Assert.Single(Play.ServerLines.FindAll(line => line.Contains("CN_ChoiceActivator")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
