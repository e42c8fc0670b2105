/*
 * Extra action updater extending IUpdater; Update takes a tick and the field Agent, and returns an
 * ExtraAfter.
 */
namespace NGameProcess
{
    namespace NField
    {
        namespace NFunction
        {
            namespace NAction
            {
                public interface IExtra : NGameObject.NObject.NField.NAgent.IUpdater
                {
                    ExtraAfter Update(ulong tick, NGameObject.NObject.NField.Agent agent);
                }
            }
        }
    }
}
