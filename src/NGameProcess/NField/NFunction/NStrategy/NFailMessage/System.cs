/*
 * Shows a failure only through SystemMessage.Notify with the fail type's message type. Notify's
 * result is ignored, so unlike the default strategy nothing is added to chat.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NFailMessage
{
    using Swift.Infra.NFlyweight;
    using Table = ClientLogic.Table.NFlyweight;

    internal class System : IStrategy
    {
        #region Constructor
        public System()
        { 
        }
        #endregion

        #region Property
        public string Type
        {
            get
            { 
                return "System";
            }
        }
        #endregion

        #region NGameProcess.NField.NFunction.NStrategy.NFailMessage.IStrategy Member
        public void Message(string msg, Table.NMessage.FailType.Flyweight failType)
        {
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, failType.MessageType.Flyweight);
        }
        #endregion
    }
}
