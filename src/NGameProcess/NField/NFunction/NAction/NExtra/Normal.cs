/*
 * Default extra-action state with no payload. Set creates an empty logic Normal record and runs
 * Common.OnChangeExtraAction before installing it with Static.Normal. Update never reports
 * completion, so Normal remains until another extra state is set.
 */
using System;

using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NAgent;
using NPhysics.NMatrix;

namespace NGameProcess.NField.NFunction.NAction.NExtra
{
    public class Normal : IUpdater, IExtra
    {
        public Normal() { }

        public static void Set(NGameObject.NObject.NField.Agent agent,
                               NGameObject.NObject.NField.NAgent.Action action)
        {
            var logicNormal = Logic.NFeature.NProperty.NAction.NExtra.Normal.Create(null);
            NGameProcess.NField.NFunction.Common.OnChangeExtraAction(agent, logicNormal);
            action.SetExtra(logicNormal, Static.Normal);
        }

        public ExtraAfter Update(ulong tick, 
                                 NGameObject.NObject.NField.Agent agent) 
        {
            var after = new ExtraAfter(false);
            return after;
        }
    }
}
