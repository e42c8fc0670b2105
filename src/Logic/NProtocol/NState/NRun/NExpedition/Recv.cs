/*
 * Handlers for the server's replies to the expedition commands. Each one opens a Code.Ack over the
 * reader, returns if the ack failed, reads the reply fields in order and asserts the reads
 * succeeded. Enter raises an error event unless the reply is a clean success. OpenInfo raises an
 * error only for a success flag paired with a nonzero result, and otherwise passes the level to
 * its event.
 */
using Swift.Infra;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NExpedition
{
    class QA_Enter : IPacket
    {
        public uint Code { get { return 268636161u; } }

        public void Execute(Reader reader)
        {
			const bool Validate = true;
            bool readValidate;
            
            using (Code.Ack code = new Code.Ack(reader))
            {
				if (!code.Success)
					return;
				
                bool Success;
                uint PlayerId;

                // The fields are read in the order the server writes them: Success, then PlayerId,
                // then Result.
                readValidate = reader.Read(out Success);
                readValidate = reader.Read(out PlayerId);

                uint Result;
                readValidate = reader.Read(out Result);
                
				Trace.Assert(Validate == readValidate);

                // Only Success true with Result 0 counts as done; for example, Success false with
                // Result 0 still reaches OnErrorMessage(0).
                if (Success && Result == 0)
                    return;

                Logic.NEvent.Static.GameExpedition.OnErrorMessage(Result);
            }
        }
    }

    class QA_OpenInfo : IPacket
    {
        public uint Code { get { return 268636160u; } }

        public void Execute(Reader reader)
        {
			const bool Validate = true;
            bool readValidate;
            
            using (Code.Ack code = new Code.Ack(reader))
            {
				if (!code.Success)
					return;

                bool Success;
                uint Level;

                // Read order must match the reply layout: Success, then Level, then Result.
                readValidate = reader.Read(out Success);
                readValidate = reader.Read(out Level);

                uint Result;
                readValidate = reader.Read(out Result);

				Trace.Assert(Validate == readValidate);

                // Success false with a nonzero Result is not sent to the error path; it falls
                // through to OnOpenInfo with Success false.
                if (Success && Result != 0)
                {
                    Logic.NEvent.Static.GameExpedition.OnErrorMessage(Result);
                    return;
                }

                Logic.NEvent.Static.GameExpedition.OnOpenInfo(Level, Success);
            }
        }
    }
}
