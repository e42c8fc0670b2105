/*
 * Fail-message strategy contract that receives a message string together with its FailType
 * flyweight.
 */
using Flyweight = ClientLogic.Table.NFlyweight.NMessage.FailType.Flyweight;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NFailMessage
{
    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        void Message(string msg, Flyweight messageType);
    }
}
