/*
 * Jump updater: UpdateBegin maps a tick and an Action to a JumpAfter, and UpdateEnd takes two
 * ticks, the agent, base and jump coordinates and a next IJump state, then returns a ulong.
 */
using System;

namespace NGameProcess.NField.NFunction.NAction
{
    public interface IJump : NGameObject.NObject.NField.NAgent.IUpdater
    {
        JumpAfter UpdateBegin(ulong tick, NGameObject.NObject.NField.NAgent.Action action);
        ulong UpdateEnd(ulong beforeTick, ulong tick, NGameObject.NObject.NField.Agent agent, NGameObject.NObject.NField.NAgent.Action action, float baseX, float baseY, float jumpX, float jumpY, IJump nextState);
    }
}
