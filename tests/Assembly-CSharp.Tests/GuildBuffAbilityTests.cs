/*
 * Builds a battle buff with two processes by hand and checks the guild buff texts summed over
 * them, with no game running.
 */
using Logic.NTable.NSubFlyweight;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GuildBuffAbilityTests
    {
        // The guild buff purchase popup shows a battle buff's option summed over its processes:
        // per-mille options in percent, integer options as they are.
        [Fact]
        public void GuildBuffAbilitiesSumTheBuffProcessesOptionsOfTheirType()
        {
            var buff = new Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight();
            var first = new Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight.Process { Option = new Option() };
            // The damage option added next is of another type, so it must not count toward speed.
            first.Option.PermillList.Add(new Option.Permillage { Index = (int)Option.Type.EPermill.SpeedPermill, Value = new Swift.Infra.Basis.Permill(50) });
            first.Option.PermillList.Add(new Option.Permillage { Index = (int)Option.Type.EPermill.DamageIncreasePermill, Value = new Swift.Infra.Basis.Permill(300) });
            first.Option.IntegerList.Add(new Option.Integer { Index = (int)Option.Type.EInteger.DropMoney, Value = 7 });
            var second = new Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight.Process { Option = new Option() };
            second.Option.IntegerList.Add(new Option.Integer { Index = (int)Option.Type.EInteger.DropMoney, Value = 3 });
            buff.ProcesssElements.Add(first);
            buff.ProcesssElements.Add(second);

            // Speed appears only in the first process: 50 per mille shows as 5%.
            Assert.Equal("5%", NGameProcess.NField.NFunction.GuildBuff.GetPermilAbility(buff, Option.Type.EPermill.SpeedPermill));
            // Drop money is summed over both processes: 7 plus 3 shows as 10.
            Assert.Equal("10", NGameProcess.NField.NFunction.GuildBuff.GetIntegerAbility(buff, Option.Type.EInteger.DropMoney));
        }
    }
}
