/*
 * Sends a failure message to SystemMessage.Notify with the fail type's message type, and copies it
 * to chat as a system line only when Notify returns true.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NFailMessage
{    
    using Swift.Infra.NFlyweight;
    using Table = ClientLogic.Table.NFlyweight;

    internal class Default : IStrategy
    {
        #region Constructor
        public Default()
        { 
        }
        #endregion

        #region Property
        public string Type
        {
            get
            { 
                return "Default";
            }
        }
        #endregion

        #region NGameProcess.NField.NFunction.NStrategy.NFailMessage.IStrategy Member
        public void Message(string msg, Table.NMessage.FailType.Flyweight failType)
        {
            bool isNotify = NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, failType.MessageType.Flyweight);

            // A false result from Notify keeps the message out of chat.
            if (isNotify)
            { 
                NGameProcess.NField.NFunction.NChat.Chat.AddSystem(msg);
            }
        }
        #endregion
    }
}
