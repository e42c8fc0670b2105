/*
 * Tests that a battler's starting health and mana are the stats on the job's start-level row
 * multiplied by the job's rates. JobAtLevel3 builds that row at level 3 and puts an empty-option
 * row at level 2.
 */
using System.Collections.Generic;
using Logic.NTable.NFlyweight.NCharacter;
using NGameProcess.NStatic.NFunction;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class NGameProcessTests
    {
        // A job starting at level 3 whose level row gives the health and mana stats named.
        private static Job.Flyweight JobAtLevel3(string health, string mana)
        {
            var job = new Job.Flyweight();
            job.StartLevel.SetDefault(3);
            job.StatHealthRate.SetDefault(10);
            job.StatManaRate.SetDefault(4);
            var option = new Logic.NTable.NSubFlyweight.Option();
            option.Load("", new Dictionary<string, string> { { "Option.Integer.StatHealth", health }, { "Option.Integer.StatMana", mana } });
            // The level 2 row has empty options, so reading the wrong level would not give the
            // expected stats.
            job.LevelTree.Add(2, new JobLevel.BinaryFlyweight { Option = new Logic.NTable.NSubFlyweight.Option() });
            job.LevelTree.Add(3, new JobLevel.BinaryFlyweight { Option = option });
            return job;
        }

        [Fact]
        public void StartHealthAndManaAreTheStartLevelsStatsTimesTheJobsRates()
        {
            Job.Flyweight job = JobAtLevel3("12", "5");

            // 12 × rate 10 = 120 for health, and 5 × rate 4 = 20 for mana.
            Assert.Equal(120, Battler.GetStartHealth(job));
            Assert.Equal(20, Battler.GetStartMana(job));
        }
    }
}
