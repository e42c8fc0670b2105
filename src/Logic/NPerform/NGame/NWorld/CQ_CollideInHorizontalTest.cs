/*
 * Sends a horizontal collision message using a handle taken from the agent container instead of
 * handles supplied by the caller. It uses a literal message code and the current ServerTick. There
 * is no static Send, so callers construct the command and call Execute themselves.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CQ_CollideInHorizontalTest : ICommand
    {
        int x;
        bool right;
        uint dummyHandle;

        #region ICommand »ó¼Ó
        public CQ_CollideInHorizontalTest(int x, bool right)
        {
            this.x = x;
            this.right = right;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CQ_CollideInHorizontalTest {0} / {1} / {2}", x, right,dummyHandle);
            }
        }
        public void Execute()
        {
            // The first monster found in enumeration order supplies dummyHandle. If no monster is
            // found, the field keeps its earlier value, which is zero on a new instance.
            foreach (var iter in Logic.NFeature.NAgent.Static.Container)
            {
                var agent = iter.Value;
                if (agent.Type == Logic.NFeature.NAgent.Type.Monster)
                {
                    dummyHandle = agent.Handle;
                    break;
                }
            }
            Writer w = new Writer(268633091u);
            ulong tick = Logic.Static.Entity.ServerTick;
            w.Write(tick);
            w.Write(x);
            w.Write(right);
            w.Write(dummyHandle);
            Logic.Static.Entity.Channel.Post(w);
        }

        #endregion
    }
}
