/*
 * Applies the server's fever buff confirmation to the user. Fever mode is switched on, the success
 * flag from the reply sets the max mode, and the start tick is stored. The world event fires last,
 * so listeners see the new state.
 */
using Swift.Infra.Network.Packet;
using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class QA_UseFeverBuff : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.QA_UseFeverBuff; } }

        public void Execute(Reader reader)
        {
            const bool Validate = true;
            bool readValidate;
            
            using (Code.Ack code = new Code.Ack(reader))
            {
				if (!code.Success)
					return;

                bool Success;
                ulong startTick;

                // Read order must follow the reply layout: Success, then the start tick.
                readValidate = reader.Read(out Success);
                readValidate = reader.Read(out startTick);

				Trace.Assert(Validate == readValidate);

                // FeverMode becomes true whatever Success is; only FeverMaxMode follows the
                // Success flag.
                Logic.Static.Entity.User.FeverBuff.FeverMode = true;
                Logic.Static.Entity.User.FeverBuff.FeverMaxMode = Success;
                Logic.Static.Entity.User.FeverBuff.FeverModeStartTick = startTick;

                Logic.NEvent.Static.GameWorld.OnUseFeverBuff();
            }
        }
    } 
}
