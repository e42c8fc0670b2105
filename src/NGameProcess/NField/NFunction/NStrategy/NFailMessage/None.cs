/*
 * Message ignores both arguments, so this strategy shows nothing for a failure.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NFailMessage
{
    using Swift.Infra.NFlyweight;
    using Table = ClientLogic.Table.NFlyweight;

    internal class None : IStrategy
    {
        #region Constructor
        public None()
        { 
        }
        #endregion

        #region Property
        public string Type
        {
            get
            { 
                return "None";
            }
        }
        #endregion

        #region NGameProcess.NField.NFunction.NStrategy.NFailMessage.IStrategy Member
        public void Message(string msg, Table.NMessage.FailType.Flyweight failType)
        { 

        }
        #endregion
    }
}
