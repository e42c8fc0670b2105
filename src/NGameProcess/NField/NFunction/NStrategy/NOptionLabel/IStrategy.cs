/*
 * Option label strategy contract that turns option values into display strings, with one overload
 * for each value type: EInteger, EPercent and EPermill.
 */
using Logic.NFeature.NProperty.NBattler;
using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;
using EPercent = Logic.NTable.NSubFlyweight.Option.Type.EPercent;
using EPermill = Logic.NTable.NSubFlyweight.Option.Type.EPermill;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NOptionLabel
{
    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        string GetConvertValue(Option option, EInteger type);
        string GetConvertValue(Option option, EPercent type);
        string GetConvertValue(Option option, EPermill type);
        /// <summary>
        /// These overloads take a raw int value in place of a battler Option, covering the same
        /// three value types.
        /// </summary>
        string GetConvertValue(EInteger type, int value);
        string GetConvertValue(EPercent type, int value);
        string GetConvertValue(EPermill type, int value);
    }
}
