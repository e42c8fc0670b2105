using System;
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NItem;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class NStrategyTests
    {
        // The option label formats are registered by name, as the game's start-up facade does.
        private static void Register(string name)
        {
            var register = OptionLabel.Static.Instance.TypeRegister;
            if (null != register.Search(name))
                return;
            Type type = typeof(OptionLabel).Assembly.GetType("NGameProcess.NField.NFunction.NStrategy.NOptionLabel." + name);
            register.Regist((Swift.Infra.NFlyweight.IStrategy)Activator.CreateInstance(type));
        }

        // One option label row: the label text and the format named in its UINumberFormat cell.
        private static void Label(string code, string label, string format)
        {
            Register(format);
            var row = new OptionLabel.Flyweight();
            row.Label.Value = label;
            row.UINumberFormat.Load(new Dictionary<string, string> { { "UINumberFormat", format } }, null, string.Empty);
            OptionLabel.Static.Instance.Container.Insert(code, row);
        }

        // A buff whose first process carries the options of the sheet cells given.
        private static Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight Buff(Dictionary<string, string> cells)
        {
            var option = new Logic.NTable.NSubFlyweight.Option();
            option.Load(string.Empty, cells);
            var buff = new Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight();
            buff.ProcesssElements.Add(new Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight.Process { Option = option });
            return buff;
        }

        [Fact]
        public void BuffPotionLinesShowPercentOptionsThroughTheLabelsPercentFormat()
        {
            Label("MaxHealthPercent", "Max HP +", "Percent");

            List<string> lines = NGameProcess.NField.NFunction.NStrategy.NItem.NBuffPotion.Common.WriteOption(
                Buff(new Dictionary<string, string> { { "Option.Percent.MaxHealthPercent", "12.5" } }));

            Assert.Equal(new[] { "Max HP +12.5%" }, lines);
        }

        [Fact]
        public void PercentFormatScalesEachOptionKindToPercentUnits()
        {
            Label("AttackPermill", "Attack +", "Percent");
            Label("RecoveryManaPercent", "MP regen +", "Percent");

            // 12.5 per mille is 1.25 percent, shown to two places; a whole percent keeps no
            // fraction.
            List<string> lines = NGameProcess.NField.NFunction.NStrategy.NItem.NBuffPotion.Common.WriteOption(Buff(new Dictionary<string, string>
            {
                { "Option.Percent.RecoveryManaPercent", "3" },
                { "Option.Permill.AttackPermill", "12.5" },
            }));

            Assert.Equal(new[] { "MP regen +3%", "Attack +1.25%" }, lines);
        }
    }
}
