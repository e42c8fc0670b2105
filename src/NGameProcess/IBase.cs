/*
 * Base action updater extending IUpdater; Update takes a tick, the agent Action and a jumping
 * flag, and returns a BaseAfter.
 */
using System;

namespace NGameProcess
{
    namespace NField
    {
        namespace NFunction
        {
            namespace NAction
            {
                public interface IBase : NGameObject.NObject.NField.NAgent.IUpdater
                {
                    BaseAfter Update(ulong tick, NGameObject.NObject.NField.NAgent.Action action, bool isJumping);
                }
            }
        }
    }
}
