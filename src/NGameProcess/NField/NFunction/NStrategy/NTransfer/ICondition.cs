/*
 * Transfer condition contract: Check tests a user against one condition element of a Transfer
 * flyweight, and two setters take that element for information or alert information.
 */
using Logic.NFeature;
using Flyweight = Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NTransfer
{
    internal interface ICondition : Swift.Infra.NFlyweight.IStrategy
    {
        bool Check(Logic.NFeature.User user, Flyweight.ConditionElement condition);
        void SetInformation(Flyweight.ConditionElement condition);
        void SetAlertInformation(Flyweight.ConditionElement condition);
    }
}
