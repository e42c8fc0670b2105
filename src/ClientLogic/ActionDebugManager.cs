/*
 * Implements the IManager Initialize/Terminate pair with empty bodies, so creating or cycling this
 * manager does nothing.
 */
namespace ClientLogic
{
    public class ActionDebugManager : IManager
    {
        public ActionDebugManager()
        {
        }

        public override void Initialize()
        {
        }

        public override void Terminate()
        {
        }
    }
}
