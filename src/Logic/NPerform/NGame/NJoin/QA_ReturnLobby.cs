/*
 * Takes the client from a game back to the lobby. Execute resets local user and agent state,
 * installs the Joining state and posts the request; Joining then handles the server's answer. On a
 * successful answer Joining reads the account data in a fixed order, opens the server clock,
 * raises the join-lobby event and returns the Run state. If the connection closes first, it tears
 * the session down and returns Init.
 */
using Swift.Infra.Network.Packet;
using static Logic.NProtocol.Code;
using Logic.NProtocol.NState;
using System;

namespace Logic.NPerform.NGame.NJoin
{
    public class QA_ReturnLobby : ICommand
    {
        public QA_ReturnLobby()
        {
        }

        #region " Logic "
        public string Description
        {
            get { return string.Format("NJoin.QA_ReturnLobby"); }
        }

        public void Execute()
        {
            // The state is replaced before the request is posted, so Joining is in place before
            // any reply can arrive.
            Static.Entity.State = new Joining();
            Static.Entity.User.Pair = null;
            Static.Entity.User.Clear();

            Logic.NFeature.NAgent.Static.Container.Clear();

            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Join.QA_ReturnLobby);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_ReturnLobby cmd = new QA_ReturnLobby();
            cmd.Execute();
        }

        #endregion
    }

    class Joining : IState
    {
        public Joining()
        {
        }

        public override string GetName()
        {
            return "QA_ReturnLobby.Joining";
        }

        public override IState OnClose()
        {
            Logic.NEvent.Static.Base.OnClose();

            Static.Entity.User.Clear();
            Static.Entity.GameServer.Close();
            Static.Entity.Channel = null;

            return NProtocol.NState.Static.Init;
        }

        /// <summary>
        /// A packet with any other code returns null without being read. A failed ack asks for a
        /// disconnect and also returns null.
        /// </summary>
        public override IState OnPacket(Reader reader)
        {
            if (reader.Code != 268632324u)
                return null;

            using (Ack ack = new Ack(reader))
            {
                if (ack.Success == false)
                {
                    Static.Infra.TryDisconnect(Static.Entity.Channel, "QA_ReturnLobby.Joining.SN_JoinLobby DeserializeAck fail");
                    return null;
                }

                DateTime serverDateTime;
                // These reads must follow the order the server writes the body: time, cash, last
                // login, last logout, then the character list and the three account blocks.
                reader.Read(out serverDateTime);

                Int64 cash;
                reader.Read(out cash);
                Static.Entity.Account.Cash = cash;

                DateTime lastLogin;
                reader.Read(out lastLogin);
                Static.Entity.Account.LastLoginTime = lastLogin;

                DateTime lastLogout;
                reader.Read(out lastLogout);
                Static.Entity.Account.LastLogoutTime = lastLogout;


                Static.Entity.Account.DeserializeCharacterList(reader);
                Static.Entity.Account.CountLimit.Deserialize(reader);
                Static.Entity.Account.TimeRecord.Deserialize(reader);
                Static.Entity.Account.AccountLimiter.Deserialize(reader);

                // The clock is opened only after the whole body has been read, using the time read
                // first.
                Swift.Infra.Clock.Static.ServerTime.Open(serverDateTime);

                // Logic.NEvent 클래스
                Logic.NEvent.Static.GameJoin.OnJoinLobby();
                return NProtocol.NState.Static.Run;
            }
        }
    }
}
