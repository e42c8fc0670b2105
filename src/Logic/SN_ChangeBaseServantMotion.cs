/*
 * Forwards a glider motion change. It reads the glider's unique ID, the rider's handle, the
 * glider's handle and a UInt16 motion. It resolves the rider to the local user or a container
 * agent and the glider through the container, then raises GameWorld.OnChangeBaseServantMotion with
 * all four. If either lookup finds nothing, it returns silently.
 */
using System;
using static Logic.NSystem.Static;
using Logic.NFeature;
using Logic.NFeature.NAgent;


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
                    class SN_ChangeBaseServantMotion : IPacket
                    {
                        public SN_ChangeBaseServantMotion()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SN_ChangeBaseServantMotion; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            const Boolean succ = true;
                            Boolean read;
                            UInt64 gliderUniqueID;
                            read = reader.Read(out gliderUniqueID);
                            UInt32 userHandle;
                            read = reader.Read(out userHandle);
                            UInt32 gliderHandle;
                            read = reader.Read(out gliderHandle);
                            UInt16 gliderMotion;
                            read = reader.Read(out gliderMotion);

                            // read holds only the last read's status, so the assert covers the
                            // motion field.
                            Trace.Assert(succ == read, string.Empty);

                            IAgent user = null;
                            IAgent glider = null;

                            // The rider may be the local user, matched by handle before the
                            // container is searched.
                            if (userHandle == Logic.Static.Entity.User.Handle)
                            {
                                user = Logic.Static.Entity.User;
                            }
                            else
                            {
                                user = NFeature.NAgent.Static.Container.Search(userHandle);
                            }

                            // The glider is always looked up in the container and never compared
                            // with the user's handle.
                            glider = Logic.NFeature.NAgent.Static.Container.Search(gliderHandle);

                            // Both agents must exist; a missing rider or glider drops the packet
                            // without a warning.
                            if (null == user || null == glider)
                                return;

                            Logic.NEvent.Static.GameWorld.OnChangeBaseServantMotion(gliderUniqueID, user, glider, gliderMotion);
                        }
                    }
                }
            }
        }
    }
}
