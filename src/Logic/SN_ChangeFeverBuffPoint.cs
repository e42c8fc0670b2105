/*
 * Sets the local user's fever-buff point from a single Int32 in the packet, then raises
 * GameWorld.OnChangeFeverBuffPoint. There is no Ack and no handle, so it always targets the user.
 */
using System;
using Swift.Infra;
using Logic.NFeature;
using Logic.NFeature.NAgent;
using static Logic.NEvent.Static;

namespace Logic
{
    namespace NProtocol
    {
        namespace NState
        {
            namespace NRun
            {
                namespace NWorld
                {
                    class SN_ChangeFeverBuffPoint : IPacket
                    {
                        public SN_ChangeFeverBuffPoint()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SN_ChangeFeverBuffPoint; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            const Boolean succ = true;
                            Boolean read;
                            Int32 point;
                            read = reader.Read(out point);

                            Trace.Assert(succ == read);

                            // The value replaces the stored point instead of being added to it, so
                            // a packet carrying 40 leaves Point at 40 whatever it was before.
                            Logic.Static.Entity.User.FeverBuff.Point = point;

                            GameWorld.OnChangeFeverBuffPoint();
                        }
                    }
                }
            }
        }
    }
}
