/*
 * Turns the option values of a buff's first process into display strings, each made of an
 * option-label row's label followed by that row's formatted number. Integer, percentage and
 * permillage options go through the same steps, in that order. Zero values are skipped, and the
 * option index is cast to its enum, whose name is the code used to look up the label row. Rows
 * that are not found are skipped, and the row's UINumberFormat strategy formats the raw value. The
 * list keeps that order and is empty if nothing matches.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NItem.NBuffPotion
{
    using BinaryFlyweight = Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight;
    using Flyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight;
    using Logic.NTable.NSubFlyweight;
    using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;
    using System.Collections.Generic;

    public static class Common
    {
        public static List<string> WriteOption(BinaryFlyweight buffFlyweight)
        {
            Swift.Infra.NFlyweight.Container<Flyweight> container = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
            List<string> list = new List<string>();
            int count = 0;

            // count reads 0 on the first element, so the test fails and the loop goes on; on the
            // second element it reads 1 and the loop ends. Only the first process is written, and
            // nothing at all if ProcesssElements is empty.
            foreach (BinaryFlyweight.Process element in buffFlyweight.ProcesssElements)
            {
                if (count++ == 1) { break; }

                Option option = element.Option;
                
                foreach (Option.Integer integer in option.IntegerList)
                {
                    if (integer.Value == 0) { continue; }

                    // The lookup key is the enum member's name, not its number, so a label row
                    // must carry exactly that name to be found.
                    Option.Type.EInteger iEInteger = (Option.Type.EInteger)integer.Index;
                    Flyweight flyweight = container.SearchCode(iEInteger.ToString());
                    if (flyweight == null) { continue; }

                    IStrategy uiNumberFormat = flyweight.UINumberFormat.Value as IStrategy;
                    string convertValue = uiNumberFormat.GetConvertValue(iEInteger, integer.Value);
                    string str = flyweight.Label.Value + convertValue;
                    list.Add(str);
                }

                foreach (Option.Percentage percentage in option.PercentList)
                {
                    if (percentage.Value.RawValue == 0) { continue; }

                    Option.Type.EPercent iEPercent = (Option.Type.EPercent)percentage.Index;
                    Flyweight flyweight = container.SearchCode(iEPercent.ToString());
                    if (flyweight == null) { continue; }

                    IStrategy uiNumberFormat = flyweight.UINumberFormat.Value as IStrategy;
                    string convertValue = uiNumberFormat.GetConvertValue(iEPercent, percentage.Value.RawValue);
                    string str = flyweight.Label.Value + convertValue;
                    list.Add(str);
                }

                foreach (Option.Permillage permillage in option.PermillList)
                {
                    if (permillage.Value.RawValue == 0) { continue; }

                    Option.Type.EPermill iEPermill = (Option.Type.EPermill)permillage.Index;
                    Flyweight flyweight = container.SearchCode(iEPermill.ToString());
                    if (flyweight == null) { continue; }

                    IStrategy uiNumberFormat = flyweight.UINumberFormat.Value as IStrategy;
                    string convertValue = uiNumberFormat.GetConvertValue(iEPermill, permillage.Value.RawValue);
                    string str = flyweight.Label.Value + convertValue;
                    list.Add(str);
                }
            }

            return list;
        }
    }
}
