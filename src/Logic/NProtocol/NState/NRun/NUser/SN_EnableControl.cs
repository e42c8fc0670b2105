/*
 * Applies a server toggle of control to one agent, which is either the local user or an agent
 * found in the container by handle. The Enable flag is always written, but events fire only when
 * its value actually changes. For agents other than the local user, a change also turns
 * NavigateWorld off.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_EnableControl : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_EnableControl;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;
            uint handle;
            bool enable;
            bool option;
            bool read;

            read = reader.Read(out handle);
            read = reader.Read(out enable);
            read = reader.Read(out option);

            Swift.Infra.Trace.Assert(primitive == read);

            NFeature.IAgent agent = null;

            // The local user is matched by its own handle, so it is resolved without searching the
            // container.
            if (handle == Logic.Static.Entity.User.Handle)
                agent = Logic.Static.Entity.User;
            else
                agent = NFeature.NAgent.Static.Container.Search(handle);

            // An unknown handle is reported as a warning and otherwise ignored.
            if (null == agent)
            {
                Logic.NEvent.Static.Base.OnWarning("User.SN_EnableControl not exist agentHandle " + handle);
                return;
            }

            if (null == agent.Property.Control)
                return;

            // check is computed before Enable is assigned below. For example, with Enable false, a
            // packet carrying true gives check true and raises the events. A packet carrying false
            // gives check false: the value is rewritten and nothing fires.
            bool check = (agent.Property.Control.Enable != enable);

            if (Logic.Static.Entity.User != agent && check)
                agent.Property.Control.NavigateWorld = false;

            agent.Property.Control.Enable = enable;

            if (false == check)
                return;

            Logic.NEvent.Static.GameUser.OnEnableControl(agent, enable, option);
            // Any change of control closes the auto-play popup, whichever agent the change
            // concerns.
            Logic.NEvent.Static.GameUser.CloseAutoPlayPopup();
        }
    }
}
