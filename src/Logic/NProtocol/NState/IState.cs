/*
 * Defines the events a connection state handles. OnOpen, OnClose and OnPacket return an IState and
 * throw "Wrong State" unless a derived state overrides them. OnTick does nothing by default.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState
{
    public abstract class IState
    {
        public abstract string GetName();

        public virtual void OnTick()
        {
        }

        public virtual IState OnOpen(bool success)
        {
            throw new System.Exception("Wrong State");
        }

        public virtual IState OnClose()
        {
            throw new System.Exception("Wrong State");
        }

        public virtual IState OnPacket(Reader reader)
        {
            throw new System.Exception("Wrong State");
        }
    }
}
