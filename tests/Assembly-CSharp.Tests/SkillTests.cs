using Xunit;

namespace AssemblyCSharp.Tests
{
    public class SkillTests
    {
        // Entering the field, the player learns the skills of its job's skill set that its level
        // allows: the server answers the buy and the skill joins the player's deck.
        [Fact]
        public void JobSkillsAreLearnedInTheField()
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
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
