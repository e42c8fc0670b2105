/*
 * Extra-action updater for the dead state; Update only reports the state as unfinished, so it
 * stays until something else replaces it.
 */
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NAgent;
using NPhysics.NMatrix;

namespace NGameProcess.NField.NFunction.NAction.NExtra
{
    public class Dead : IUpdater, IExtra
    {
        public Dead() { }

        public ExtraAfter Update(ulong tick,
                                 NGameObject.NObject.NField.Agent agent)

        {
            var after = new ExtraAfter(false);
            return after;
        }
    }
}
