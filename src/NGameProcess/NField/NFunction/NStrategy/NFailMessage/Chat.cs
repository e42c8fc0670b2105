/*
 * Reports a failure message only as a system line in chat; the fail type is not used.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NFailMessage
{
    using Swift.Infra.NFlyweight;
    using Table = ClientLogic.Table.NFlyweight;

    internal class Chat : IStrategy
    {
        #region Constructor
        public Chat()
        { 
        }
        #endregion

        #region Property
        public string Type
        {
            get
            { 
                return "Chat";
            }
        }
        #endregion

        #region NGameProcess.NField.NFunction.NStrategy.NFailMessage.IStrategy Member
        public void Message(string msg, Table.NMessage.FailType.Flyweight failType)
        {
            NGameProcess.NField.NFunction.NChat.Chat.AddSystem(msg);
        }
        #endregion
    }
}
