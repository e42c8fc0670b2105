/*
 * Passes the whole packet to the local user's Battler.Deserialize. There is no Ack and no handle,
 * so the update always targets the user, and no event is raised.
 */
using System;
using Logic.NFeature.NAgent;
using Logic.NFeature.NProperty;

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
                    class SN_ChangeBattlerData : IPacket
                    {
                        public SN_ChangeBattlerData()
                        { }

                        public UInt32 Code
                        {
                            get
                            { return Logic.NProtocol.NCode.Game.World.SN_ChangeBattlerData; }
                        }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            // All parsing, including how much of the reader is consumed, lives in
                            // Battler.Deserialize.
                            Logic.Static.Entity.User.Property.Battler.Deserialize(reader);
                        }
                    }
                }
            }
        }
    }
}
