using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class SkillTests
    {
        private static void Tap(UnityEngine.GameObject target)
        {
            UnityEngine.Input.Tap(target);
            Play.Wait(2);
        }

        // Entering the field, the player learns the skills of its job's skill set that its level
        // allows: the server answers the buy and the skill joins the player's deck. The main
        // interface's skill menu lists it; chosen and registered to a quick slot, the server puts
        // it there. Registering it again to the same slot sends nothing.
        [Fact]
        public void JobSkillIsLearnedAndPutOnAQuickSlot()
        {
            Isolated.Run(typeof(SkillTests), nameof(LearnSkills));
        }

        private static void LearnSkills()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Until(() => null != Logic.Static.Entity.User.SkillDeck.SearchRoot(22202), "the job's skill learned");
                Assert.True(Play.ServerSaid("CQ_Buy: Hero1 learns skill 22202"));

                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("SkillMenu/Button");
                Play.Until(() => null != field.SkillMenu && null != field.SkillMenu.Control, "the skill menu");
                var icon = field.SkillMenu.Control.IconPanel.IconList[0];
                Assert.Equal("1", icon.lbLevel.text);
                Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight registed = null;
                Tap(icon.Btn.gameObject);
                Tap(field.SkillMenu.Control.RegistSlots[0].BtnRegist.gameObject);
                Play.Until(() => Logic.Static.Entity.User.QuickSlot.SkillTree.TryGetValue(0, out registed) && 22202 == registed.Index, "the skill on quick slot 0");
                Assert.True(Play.ServerSaid("CQ_SetQuickSlot: Hero1 puts skill 22202 on quick slot 0"));

                // The same skill again onto the same slot sends nothing.
                Tap(field.SkillMenu.Control.RegistSlots[0].BtnRegist.gameObject);
                Play.Wait(30);
                Assert.Single(Play.ServerLines.Where(line => line.Contains("CQ_SetQuickSlot")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
