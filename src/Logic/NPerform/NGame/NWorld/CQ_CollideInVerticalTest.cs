/*
 * Sends a vertical collision at y against a handle picked from the agent container, using a
 * literal message code and the current ServerTick. It has no static Send, so it is built and
 * executed directly.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CQ_CollideInVerticalTest : ICommand
    {
        int y;
        uint dummyHandle;

        #region ICommand »ó¼Ó
        public CQ_CollideInVerticalTest(int y)
        {
            this.y = y;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CQ_CollideInVerticalTest {0} / {1}", y, dummyHandle);
            }
        }
        public void Execute()
        {
            // The loop stops at the first monster. If there is no monster, dummyHandle keeps
            // whatever it held before, which is zero on a new instance.
            foreach (var iter in Logic.NFeature.NAgent.Static.Container)
            {
                var agent = iter.Value;
                if (agent.Type == Logic.NFeature.NAgent.Type.Monster)
                {
                    dummyHandle = agent.Handle;
                    break;
                }
            }
            Writer w = new Writer(268633093u);
            ulong tick = Logic.Static.Entity.ServerTick;
            w.Write(tick);
            w.Write(y);
            w.Write(dummyHandle);
            Logic.Static.Entity.Channel.Post(w);
        }


        #endregion
    }
}
