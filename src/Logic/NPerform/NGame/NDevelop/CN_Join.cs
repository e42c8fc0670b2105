/*
 * Runs the development join handshake as a chain of protocol states. Execute is allowed only from
 * the Init state; it installs Connecting and opens a channel to the given address.
 * Connecting.OnOpen then sends the version, class index and character name and moves to Joining.
 * Joining accepts one reply packet: on success it deserializes the user and hands over to the Run
 * state, otherwise it disconnects. Closing the channel while in Joining clears the user and
 * returns to Init.
 */
using Logic.NProtocol.NState;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NDevelop
{

    public class CN_Join : ICommand 
    {
        private string ip;
        private int port;
        private ushort classIndex;
        private string charName;

        public CN_Join(string ip, int port, ushort classIndex, string charName) 
        { 
            this.ip = ip;
            this.port = port;
            this.classIndex = classIndex;
            this.charName = charName;
        }

        public string Description
        {
            get { return string.Format("NDevelop.CN_Join {0} / {1} / {2} / {3}", ip, port, classIndex, charName); }
        }

        public void Execute()
        {
            // This compares against the shared Init instance by reference. A join that is in
            // progress or finished leaves State non-Init, so repeat calls do nothing.
            if (Static.Entity.State != Logic.NProtocol.NState.Static.Init)
                return;

            // State is set before TryConnect is called. Even while the connection is still
            // pending, a second Execute stops at the Init check above.
            Static.Entity.State = new Connecting(this);
            Static.Entity.Channel = Static.Infra.TryConnect(ip, port);
        }
        public static void Send(string ip, int port, ushort classIndex, string charName)
        {
            var command = new CN_Join(ip, port, classIndex, charName);
            command.Execute();
        }

        private class Connecting : IState
        {
            private CN_Join command;
            public Connecting(CN_Join command)
            {
                this.command = command;
            }

            public override string GetName()
            {
                return "CN_Join.Connecting";
            }

            /// <summary>
            /// A failed open returns Init, so CN_Join can run again. The ip and port are not sent
            /// here; only the fields the join packet needs are written, read from the command that
            /// created this state.
            /// </summary>
            public override IState OnOpen(bool success)
            {
                if (success == false) {
                   return Logic.NProtocol.NState.Static.Init;
                }

                Writer writer = new Writer(Logic.NProtocol.NCode.Game.Develop.CN_Join);
                writer.Write(Static.Entity.Version);
                writer.Write(command.classIndex);
                writer.Write(command.charName);
                Static.Entity.Channel.Post(writer);

                return new Joining();
            }
        }
        private class Joining : IState
        {
            public Joining()
            {

            }

            public override string GetName()
            {
                return "CN_Join.Joining";
            }

            /// <summary>
            /// Undoes the join by clearing the user data, closing the game server and dropping the
            /// channel reference. Returning Init lets a new CN_Join pass its state check.
            /// </summary>
            public override IState OnClose()
            {
                Static.Entity.User.Clear();
                Static.Entity.GameServer.Close();
                Static.Entity.Channel = null;
                return Logic.NProtocol.NState.Static.Init;
            }

            public override IState OnPacket(Reader reader)
            {
                // Any packet other than the expected reply code disconnects the channel and
                // returns null instead of moving to Run.
                if (reader.Code != 268632321u)
                {
                    Static.Infra.TryDisconnect(Static.Entity.Channel, "Joining.SN_Join not packetcode");
                    return null;
                }

                // The using block disposes the Ack on every return path below, including the
                // failure paths.
                using (Logic.NProtocol.Code.Ack ack = new Logic.NProtocol.Code.Ack(reader))
                {
                    if (ack.Success == false)
                    {
                        Static.Infra.TryDisconnect(Static.Entity.Channel, "Joining.SN_Join DeserializeAck fail");
                        return null;
                    }


                    var hack = Logic.NProtocol.NState.Static.Run.DeserializeUser(reader);
                    if (hack == false)
                    {
                        Logic.NEvent.Static.Base.OnFailure("Joining.Run.DeserializeUser");
                        Static.Infra.TryDisconnect(Static.Entity.Channel, "Joining.SN_Join DeserializeUser fail");
                        return null;
                    }

                    Logic.NEvent.Static.GameJoin.OnJoinField();
                    Logic.NEvent.Static.Base.OnEntryRun();
                    return Logic.NProtocol.NState.Static.Run;
                }
            }


        }
    }

}
