/*
 * Moves the client from its current game server connection to another server described by a
 * Context. Execute tears down local state first: it closes the channel, raises leave events for
 * every agent and its buffs and for the user's buffs, clears the containers and closes the game
 * server. It then opens a new channel and installs GameConnecting. The nested states then follow
 * each other through the network callbacks, each handler returning the state that comes next.
 * GameConnecting sends the join request and hands over to GameJoining, which reads the reply and
 * ends in Run. When the connect fails, GameConnecting falls back through LastConnection, either to
 * LoginConnecting and LoginJoining, which end in Login, or to a fresh GameConnecting.
 */
using System;
using Logic.NEvent;
using Logic.NFeature;
using Logic.NFeature.NResult;
using Logic.NPerform.NGame.NJoin;
using static Logic.NProtocol.Code;
using Logic.NProtocol.NState;
using Logic.NRegion;
using Swift.Infra;
using Swift.Infra.Clock;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform
{
    public class Away : ICommand
    {
        /// <summary>
        /// Carries the handoff values written into the join request, plus the destination address
        /// and infra index. As a struct it is copied into each state, so a state that rewrites its
        /// own ip or port on fallback leaves Away's copy unchanged.
        /// </summary>
        public struct Context
        {
            public uint handleKey;
            public uint handleFrame;

            public int otp;
            public ushort locationInfraIndex;

            public string ip;
            public ushort port;
            public ushort destInfraIndex;
        }

        private Away.Context context;

        public Away(Away.Context context)
        {
            this.context = context;
        }

        public string Description
        {
            get { return "Away"; }
        }

        /// <summary>
        /// Order matters here: leave events are raised while the agent container and the user's
        /// buff tree are still populated, and only afterwards are the agents and the user cleared.
        /// </summary>
        public void Execute()
        {
            // Closes the current channel with a reason tag before any local state is torn down.
            Static.Entity.Channel.TryClose("Away.Disconnecting");

            foreach (var a in NFeature.NAgent.Static.Container)
            {
                IAgent agent = a.Value;

                // An agent without a BuffManager skips the buff events but still gets OnLeave.
                if (null != agent.Property.BuffManager)
                {
                    foreach (var b in agent.Property.BuffManager.Tree)
                    {
                        NEvent.Static.GameResult.OnBuffLeave(agent, b.Value);
                    }
                }

                NEvent.Static.GameWorld.OnLeave(agent);
            }

            // Cleared only after the loop has raised OnLeave for every agent it reads.
            NFeature.NAgent.Static.Container.Clear();

            // The user's buffs leave here with false; GameJoining raises OnBuffEnter for them
            // again once the user has been deserialized from the new server.
            foreach (var b in Static.Entity.User.Property.BuffManager.Tree)
            {
                NEvent.Static.GameResult.OnBuffLeave(b.Value, false);
            }
            NEvent.Static.GameJoin.OnAwayDisconnect();

            // Runs after the buff loop above, which still reads the user's BuffManager.
            Static.Entity.User.Clear();

            // 현재 세션 강제 파괴
            Static.Entity.GameServer.Close();
            
            // 어웨이 세션 생성
            Static.Entity.Channel = Static.Infra.TryConnect(context.ip, context.port);

            // The result of TryConnect reaches this state through OnOpen.
            Static.Entity.State = new GameConnecting(context);
        }

        /// <summary>
        /// Waits for the result of the connect started by Execute or by a fallback retry, then
        /// either sends the join request or falls back.
        /// </summary>
        private class GameConnecting : IState
        {
            private Away.Context context;

            public GameConnecting(Away.Context context)
            {
                this.context = context;
            }

            public override string GetName()
            {
                return "Away.GameConnecting";
            }

            /// <summary>
            /// When the connect fails, the client falls back to LastConnection. A login server is
            /// reconnected and continues in LoginConnecting. A game server is retried as a new
            /// GameConnecting. Anything else returns to Init.
            /// </summary>
            public override IState OnOpen(bool success)
            {
                // 서버 그룹 연결 실패
                if (false == success)
                {
                    // Cleared first so that any reconnect below installs a fresh channel.
                    Static.Entity.Channel = null;

                    // While the session is paused, the away-failure event is not raised.
                    if (false == Static.Entity.Session.Pause)
                    {
                        NEvent.Static.GameJoin.OnAwayFail();
                    }

                    if (Static.Entity.LastConnection.ServerType == LastConnection.EServerType.LoginServer)
                    {
                        // After this reconnect the if chain falls through to the LoginConnecting
                        // return at its end.
                        Static.Entity.Channel = Static.Infra.TryConnect(Static.Entity.LastConnection.IP, Static.Entity.LastConnection.Port);
                    }
                    else if (Static.Entity.LastConnection.ServerType == LastConnection.EServerType.GameServer)
                    {
                        // The retry keeps this context's handle key, frame, otp and location index
                        // and swaps in only the stored game server's address and infra index.
                        // LastConnection is emptied before the retry starts.
                        context.ip = Static.Entity.LastConnection.IP;
                        context.port = Static.Entity.LastConnection.Port;
                        context.destInfraIndex = Static.Entity.LastConnection.InfraIndex;
                        Static.Entity.LastConnection.SetEmpty();

                        Static.Entity.Channel = Static.Infra.TryConnect(context.ip, context.port);
                        return new GameConnecting(context);
                    }
                    else
                    {
                        if (false == Static.Entity.Session.Pause)
                        {
                            NEvent.Static.Base.OnClose();
                        }

                        return NProtocol.NState.Static.Init;
                    }

                    // Reached only from the login-server branch.
                    return new LoginConnecting(context);
                }

                // After a successful connect this destination is recorded as LastConnection, which
                // a later failed away can fall back to.
                Static.Entity.LastConnection.SetGameServer(context.ip, context.port, context.destInfraIndex);
                Static.Entity.GameServer.Open(context.destInfraIndex);
                CN_Activate.ClearTick();

                // Writes version, handle key, handle frame, otp, location index, device info and
                // branch, in that order; GameJoining expects its reply under this same code.
                Writer writer = new Writer(0x10030104u);
                writer.Write(Static.Entity.Version);
                writer.Write(context.handleKey);
                writer.Write(context.handleFrame);
                writer.Write(context.otp);
                writer.Write(context.locationInfraIndex);

                writer.Write(Static.Entity.Session.DeviceInfo);

                // The branch enum is cast so that it is written through the int overload.
                int branch = (int)NRegion.Static.Instance.Region.Service.Branch;
                writer.Write(branch);

                Static.Entity.Channel.Post(writer);

                return new GameJoining();
            }
        }

        /// <summary>
        /// Reads the replies to the join request. One code carries a ban result with no Ack in
        /// front of it; every other packet is read through an Ack first.
        /// </summary>
        private class GameJoining : IState
        {
            public GameJoining()
            {

            }

            public override string GetName()
            {
                return "Away.GameJoining";
            }

            /// <summary>
            /// A reconnectable session raises OnPause instead of OnClose, and a paused session that
            /// cannot reconnect raises neither. Every path clears the channel and returns Init.
            /// </summary>
            public override IState OnClose()
            {
                if (Static.Entity.Session.Reconnectable)
                {
                    NEvent.Static.Base.OnPause();
                }
                else if (false == Static.Entity.Session.Pause)
                {
                    NEvent.Static.Base.OnClose();
                }

                Static.Entity.Channel = null;
                return NProtocol.NState.Static.Init;
            }


            public override IState OnPacket(Reader reader)
            {
                // The ban packet carries a bare int; if it cannot be read, no ban event is raised.
                if (0x10030F76u == reader.Code)
                {
                    int banResult;
                    bool r = reader.Read(out banResult);
                    if (!r)
                    {
                        return null;
                    }

                    NEvent.Static.GameOperate.OnBan(banResult);
                }
                else
                {
                    // The Ack is disposed when the using block ends, on every return inside it.
                    using (Ack a = new Ack(reader))
                    {
                        if (false == a.Success)
                        {
                            // Logs the packet code and the error code as eight hex digits before
                            // disconnecting.
                            Swift.Infra.Trace.WriteLine("Away.GameJoining Ack fail / PacketCode 0x" + reader.Code.ToString("X8") + " / ErrorCode 0x" + a.Error.ToString("X8"));

                            Static.Infra.TryDisconnect(Static.Entity.Channel, "Away.GameJoining Ack fail");

                            return null;
                        }

                        // This code passes the Ack check and is dropped with no further reading.
                        if (0x100301A3u == reader.Code)
                        {
                            return null;
                        }

                        // Lobby reply: server time, cash, last login and logout times, the
                        // character list and three limit blocks, read strictly in this order.
                        if (0x10030104u == reader.Code)
                        {
                            DateTime serverTime;
                            reader.Read(out serverTime);

                            // 어카운트 정보 읽기
                            long cash;
                            reader.Read(out cash);
                            Static.Entity.Account.Cash = cash;

                            DateTime lastLoginTime;
                            reader.Read(out lastLoginTime);
                            Static.Entity.Account.LastLoginTime = lastLoginTime;

                            DateTime lastLogoutTime;
                            reader.Read(out lastLogoutTime);
                            Static.Entity.Account.LastLogoutTime = lastLogoutTime;

                            Static.Entity.Account.DeserializeCharacterList(reader);
                            
                            Static.Entity.Account.CountLimit.Deserialize(reader);
                            Static.Entity.Account.TimeRecord.Deserialize(reader);
                            Static.Entity.Account.AccountLimiter.Deserialize(reader);

                            // The server clock is opened from the time read first, after the
                            // account data is stored and before the lobby event is raised.
                            Swift.Infra.Clock.Static.ServerTime.Open(serverTime);
                            NEvent.Static.GameJoin.OnJoinLobby();

                            // A paused session posts its stored CharacterNo right after reaching
                            // the lobby, without waiting for user input.
                            if (Static.Entity.Session.Pause)
                            {
                                Writer newWriter = new Writer(0x100301A9u);
                                newWriter.Write(Static.Entity.Session.CharacterNo);
                                Static.Entity.Channel.Post(newWriter);
                            }

                            // 로비 패킷 처리 중 상태 전이
                            return NProtocol.NState.Static.Run;
                        }

                        // Field reply: the user is decoded by the Run state's DeserializeUser; if
                        // that fails, the channel is disconnected.
                        if (0x10030101u == reader.Code)
                        {
                            bool r = NProtocol.NState.Static.Run.DeserializeUser(reader);
                            if (false == r)
                            {
                                Static.Infra.TryDisconnect(Static.Entity.Channel, "Away.Joining SN_JoinField DeserializeUser fail");
                                return null;
                            }

                            // Pairs with the OnBuffLeave calls made in Execute, now for the buffs
                            // just decoded.
                            foreach (var b in Static.Entity.User.Property.BuffManager.Tree)
                            {
                                NEvent.Static.GameResult.OnBuffEnter(b.Value);
                            }

                            // The callback is invoked once and then dropped, so a later join does
                            // not fire it again.
                            if (null != Static.Entity.GameServer.AwayCallback)
                            {
                                Static.Entity.GameServer.AwayCallback.OnChannelAway();
                                Static.Entity.GameServer.AwayCallback = null;
                            }

                            // Pause is cleared before OnResume is raised.
                            if (Static.Entity.Session.Pause)
                            {
                                Static.Entity.Session.Pause = false;
                                NEvent.Static.Base.OnResume();
                            }

                            NEvent.Static.Base.OnEntryRun();

                            // 필드 패킷 처리 중 상태 전이.
                            return NProtocol.NState.Static.Run;
                        }
                    } // using

                    // Any other code that arrives under a successful Ack disconnects, with the
                    // code in lowercase hex in the reason.
                    string reason = string.Format("Away.GameJoining wrong packet code(0x{0:x})", reader.Code);
                    Static.Infra.TryDisconnect(Static.Entity.Channel, reason);
                    return null;
                }

                return null;
            }
        }

        /// <summary>
        /// Entered only from GameConnecting's login-server fallback; a failed connect here ends in
        /// Init with no further fallback.
        /// </summary>
        private class LoginConnecting : IState
        {
            private Away.Context context;

            public LoginConnecting(Away.Context context)
            {
                this.context = context;
            }

            public override string GetName()
            {
                return "Away.LoginConnecting";
            }

            public override IState OnOpen(bool success)
            {
                // 서버 그룹 연결 실패
                if (false == success)
                {
                    Static.Entity.Channel = null;

                    // As in GameConnecting, a paused session raises no close event.
                    if (false == Static.Entity.Session.Pause)
                    {
                        NEvent.Static.Base.OnClose();
                    }

                    return NProtocol.NState.Static.Init;
                }

                // CN_LinkReady
                Writer writer = new Writer(0x10010001u);
                // Sends the same handle key, frame, otp and location index as the game join,
                // without the version, device info or branch.
                writer.Write(context.handleKey);
                writer.Write(context.handleFrame);
                writer.Write(context.otp);
                writer.Write(context.locationInfraIndex);                    

                Static.Entity.Channel.Post(writer);

                return new LoginJoining();
            }
        }

        private class LoginJoining : IState
        {
            public LoginJoining()
            {

            }

            public override string GetName()
            {
                return "Away.LoginJoining";
            }

            /// <summary>
            /// Unlike GameJoining, this raises OnClose whether or not the session is paused or
            /// reconnectable.
            /// </summary>
            public override IState OnClose()
            {
                NEvent.Static.Base.OnClose();

                Static.Entity.Channel = null;
                return NProtocol.NState.Static.Init;
            }

            public override IState OnPacket(Reader reader)
            {
                // A failed Ack or any code other than the one posted by LoginConnecting
                // disconnects the channel.
                using (Ack a = new Ack(reader))
                {
                    if (false == a.Success)
                    {
                        Static.Infra.TryDisconnect(Static.Entity.Channel, "Away.LoginJoining Ack fail");

                        return null;
                    }

                    if (0x10010001u != reader.Code)
                    {
                        Static.Infra.TryDisconnect(Static.Entity.Channel, "Away.LoginJoining wrong packet code");
                        return null;
                    }

                    // The list is cleared first so that it holds only the entries from this reply.
                    Static.Entity.GameServer.ClearList();
                    Static.Entity.GameServer.Deserialize(reader);

                    NEvent.Static.Login.OnJoin();

                    // Login 패킷 처리 중 상태 전이
                    return NProtocol.NState.Static.Login;
                }
            }
        }
    }
}
