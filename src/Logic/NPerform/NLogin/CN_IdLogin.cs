/*
 * Runs the client's login handshake as a command followed by a chain of connection states. A
 * constructor stores the target server and credentials both in the command and in the shared
 * Session. Execute then opens a connection and installs Connecting, and each state returns the
 * next one from OnOpen, OnPacket or OnClose. Connecting retries failed connects and, once open,
 * posts either the dev or the regular login request, then hands over to Logining. Logining either
 * completes the login (game server list, server time, validate request) or, on an away reply,
 * drops the channel and walks LoginAwayDisconnecting, LoginAwayConnecting and LoginAwayJoining to
 * join the game server with the handle fields the reply carried. Failures fall back to the Init
 * state.
 */
using UnityEngine;
using System;
using Swift.Infra;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;
using Swift.Infra.Clock;
using Logic.NProtocol;
using Logic.NProtocol.NState;

namespace Logic.NPerform.NLogin
{
    /// <summary>
    /// Holds the inputs of one login attempt; the nested states read these private fields through
    /// their command reference after Execute, so they must be complete when the constructor
    /// returns.
    /// </summary>
    public class CN_IdLogin : ICommand
    {
        private string           ip                 ;
        private ushort           port               ;
        private string           clientVersion      ;
        private string           assetBundleVersion ;
        private string           id                 ;
        private string           accountNo          ;
        /// <summary>
        /// Decides which request Connecting posts: true sends the short dev body with devToy, false
        /// sends the regular body with account, token and platform data.
        /// </summary>
        private bool             dev                ;
        private bool             devToy             ;
        private string           auth               ;
        private string           deviceInfo         ;

        /// <summary>
        /// Cast to byte for Session.OsType and written as one byte in the regular request, so
        /// values must fit in 0-255.
        /// </summary>
        public enum OsType
        {
            Default = 0,
            Android = 1,
            IOS     = 2,
        }

        /// <summary>
        /// Stored and sent as a byte like OsType; the numbers line up with Code.StoreType (0, 1,
        /// 2).
        /// </summary>
        public enum MarketType
        {
            Default   = 0,
            GooglePlay = 1,
            AppStore   = 2,
        }

        /// <summary>
        /// Holds the fields of the away reply in the order Logining.OnLoginAway reads them;
        /// LoginAwayConnecting reconnects to ip and port, then echoes extraHandle, handleKey,
        /// handleFrame and otp back in its join request.
        /// </summary>
        public struct QA_Away
        {
            public ulong   extraHandle ;
            public uint    handleKey ;
            public uint    handleFrame ;
            public int     otp ;
            public string  ip ;
            public ushort  port ;
            public ushort  infraIndex ;
            public ushort  channelIndex ;
            public ushort  groupIndex ;
        }

        /// <summary>
        /// Regular login: dev and devToy are forced false, and every argument is also copied into
        /// Session so the retry in Connecting, the regular request body and LoginAwayConnecting can
        /// read the values from there.
        /// </summary>
        public CN_IdLogin(string         ip       , 
                          ushort         port     ,
                          string         clientVersion      ,
                          string         assetBundleVersion,
                          string         id       , 
                          string         accountNo, 
                          string         auth     , 
                          string         deviceInfo,
                          OsType         osType   ,
                          MarketType     marketType,
                          string         country  ,
                          string         locale    )
        {
            this.ip        = ip ;
            this.port      = port ;
            this.clientVersion = clientVersion ;
            this.assetBundleVersion = assetBundleVersion ;
            this.id        = id ; 
            this.accountNo = accountNo ;
            this.dev       = false ;
            this.devToy    = false ;
            this.auth      = auth ;
            this.deviceInfo = deviceInfo ;

            Logic.Static.Entity.Session.IP         = ip ;
            Logic.Static.Entity.Session.Port       = port ;
            Logic.Static.Entity.Session.ClientVersion = clientVersion ;
            Logic.Static.Entity.Session.AssetBundleVersion = assetBundleVersion ;
            Logic.Static.Entity.Session.ID         = id ;
            Logic.Static.Entity.Session.AccountNo  = accountNo ;
            Logic.Static.Entity.Session.Token      = auth ;
            Logic.Static.Entity.Session.DeviceInfo = deviceInfo ;
            Logic.Static.Entity.Session.DevLogin   = false ;
            Logic.Static.Entity.Session.DevToy     = false ;
            Logic.Static.Entity.Session.OsType     = (byte) osType ;
            Logic.Static.Entity.Session.MarketType = (byte) marketType ;
            Logic.Static.Entity.Session.Country    = country ;
            Logic.Static.Entity.Session.Locale     = locale ;
        }

        /// <summary>
        /// Dev login: account number and token are blanked, and Session OsType, Country and Locale
        /// are reset, so the regular-only values never carry over from an earlier attempt.
        /// </summary>
        public CN_IdLogin(string         ip              ,
                          ushort         port            ,
                          string         clientVersion   ,
                          string         assetBundleVersion,
                          string         id              ,
                          bool           toy             ,
                          string         deviceInfo       )
        {
            // When a dev connection exists, its LoginIP and LoginPort replace the ip and port
            // arguments before anything is stored, so the command and Session both get the dev
            // endpoint.
            if( Static.GetDevConnection() != null )
            {
                // A non-empty FakeID replaces the caller's id with a fixed value and forces toy to
                // true, whatever the caller passed.
                if( string.IsNullOrEmpty( Static.GetDevConnection().FakeID ) == false )
                {
                    id  = "12760000002256243";
                    toy = true ;
                }
                ip   = Static.GetDevConnection().LoginIP ;
                port = Static.GetDevConnection().LoginPort ;
                Trace.WriteLine(string.Format( "Dev LoginConnect : {0}:{1}" , ip , port ) );
            }

            this.ip        = ip ;
            this.port      = port ;
            this.clientVersion = clientVersion ;
            this.assetBundleVersion = assetBundleVersion ;
            this.id        = id ; 
            this.dev       = true ;
            this.devToy    = toy ;
            this.auth      = string.Empty ;
            this.accountNo = string.Empty;

            Logic.Static.Entity.Session.IP         = ip ;
            Logic.Static.Entity.Session.Port       = port ;
            Logic.Static.Entity.Session.ClientVersion = clientVersion ;
            Logic.Static.Entity.Session.AssetBundleVersion = assetBundleVersion ;
            Logic.Static.Entity.Session.ID         = id ;
            Logic.Static.Entity.Session.AccountNo  = string.Empty ;
            Logic.Static.Entity.Session.Token      = string.Empty ;
            Logic.Static.Entity.Session.DeviceInfo = deviceInfo ;
            Logic.Static.Entity.Session.DevLogin   = true ;
            Logic.Static.Entity.Session.DevToy     = toy ;
            Logic.Static.Entity.Session.OsType     = (byte) OsType.Default ;
            Logic.Static.Entity.Session.Country    = string.Empty ;
            Logic.Static.Entity.Session.Locale     = string.Empty ;
        }

        /// <summary>
        /// One-line summary in the order ip, port, clientVersion, id, accountNo, dev, auth,
        /// deviceInfo; assetBundleVersion and the Session-only values are not included.
        /// </summary>
        public string Description
        {
            get
            {
                return string.Format
                (
                    "Login.CN_IdLogin : {0} / {1} / {2} / {3} / {4} / {5} / {6} / {7}" ,
                    ip , port , clientVersion, id , accountNo , dev , auth , deviceInfo
                );
            }
        }

        /// <summary>
        /// Starts only from the Init state, so a call while a login is already under way returns
        /// without effect.
        /// </summary>
        public void Execute()
        {
            if( Logic.Static.Entity.State != Logic.NProtocol.NState.Static.Init )
                return ;

            // Connecting.OnOpen hides this indicator again, both on success and on the final
            // failure.
            NGameProcess.NField.NFunction.NResource.NUI.LoadingIndicator.Show();
            
            // Connecting is installed before the connect starts, so its OnOpen is the current
            // handler for the outcome of this TryConnect.
            Logic.Static.Entity.State = new Connecting( this ) ;

            // The channel is stored globally; every later post and disconnect in these states goes
            // through Static.Entity.Channel.
            Logic.Static.Entity.Channel = Logic.Static.Infra.TryConnect( this.ip , this.port ) ;
               
        }

        /// <summary>
        /// Builds a regular login through the first constructor and runs it at once; Execute still
        /// ignores it unless the state is Init.
        /// </summary>
        public static void SendToy(string ip, ushort port, string clientVersion, string assetBundleVersion, string id, string accountNo, string auth, string deviceInfo, OsType osType, MarketType marketType, string country, string locale)
        {
            CN_IdLogin command = new CN_IdLogin( ip , port , clientVersion , assetBundleVersion , id , accountNo , auth , deviceInfo , osType , marketType , country , locale ) ;
            command.Execute();
        }

        /// <summary>
        /// Same for the dev constructor, where toy becomes devToy unless FakeID overrides it.
        /// </summary>
        public static void SendDev(string ip, ushort port, string clientVersion, string assetBundleVersion, string id, bool toy, string deviceInfo)
        {
            CN_IdLogin command = new CN_IdLogin( ip , port , clientVersion , assetBundleVersion , id , toy , deviceInfo ) ;
            command.Execute();
        }

        /// <summary>
        /// Waits for the connect result; a retry is only flagged in OnOpen and started from the
        /// next OnTick.
        /// </summary>
        class Connecting: Logic.NProtocol.NState.IState
        {
            /// <summary>
            /// Set by a failed OnOpen and consumed by the next OnTick, which starts exactly one
            /// reconnect.
            /// </summary>
            private bool retryConnect;
            /// <summary>
            /// Counts consecutive failed connects; reset to 0 on success and when the limit is
            /// reached.
            /// </summary>
            private int  retryCount;
            CN_IdLogin command;

            public Connecting( CN_IdLogin command )
            {
                this.command = command ;
            }

            public override string GetName()
            {
                return "CN_IdLogin.Connecting" ;
            }
            
            public override void OnTick()
            {
                if( !retryConnect ) {
                    return ;
                }
                retryConnect = false;
                // Reconnects to the address the constructor stored in Session, which already
                // includes any dev override.
                Logic.Static.Entity.Channel = Logic.Static.Infra.TryConnect(
                    Logic.Static.Entity.Session.IP, 
                    Logic.Static.Entity.Session.Port );
            }
            
            public override IState OnOpen( bool success )
            {
                
                // Unless paused, failures 1 through 9 keep this state and flag a retry; on the
                // 10th, retryCount < 10 is false, so the count resets, LoginConnectFail is
                // reported and the state returns to Init. While paused, a failure goes straight to
                // Init with no counting and no event.
                if (!success) {
                    if (!Static.Entity.Session.Pause) {
                        retryCount++;
                        if( retryCount < 10 ) {
                            retryConnect = true;
                            Debug.Log("Retry");
                            return this ;
                        } else {
                            retryCount = 0;
                            NEvent.Static.Base.OnOpenFail(NEvent.Error.LoginConnectFail);
                        }
                    }
                    NGameProcess.NField.NFunction.NResource.NUI.LoadingIndicator.Hide();
                    return Logic.NProtocol.NState.Static.Init ;
                }

                retryCount = 0;

                NGameProcess.NField.NFunction.NResource.NUI.LoadingIndicator.Hide();
                
                // The order of these Write calls is the order of the packet fields: the dev body
                // is clientVersion, id, devToy, Version; the regular body puts accountNo and auth
                // before Version and appends OsType, MarketType, Country, Locale and
                // assetBundleVersion.
                if( command.dev == true )
                {
                    Writer writer = new Writer(268501157u);
                    writer.Write( command.clientVersion ) ;
                    writer.Write( command.id ) ;
                    writer.Write( command.devToy ) ;
                    writer.Write(Static.Entity.Version);

                    Static.Entity.Channel.Post(writer);
                }
                else
                {
                    Writer writer = new Writer(Logic.NProtocol.NCode.Login.CN_IdLogin);
                    writer.Write( command.clientVersion ) ;
                    writer.Write( command.id ) ;
                    writer.Write( command.accountNo );
                    writer.Write( command.auth );
                    writer.Write( Logic.Static.Entity.Version );

                    // Platform values come from Session, since only the regular constructor
                    // received them and the command keeps no fields for them.
                    byte osType = Logic.Static.Entity.Session.OsType;
                    byte marketType = Logic.Static.Entity.Session.MarketType;
                    string country = Logic.Static.Entity.Session.Country;
                    string locale = Logic.Static.Entity.Session.Locale;

                    writer.Write( osType );
                    writer.Write( marketType );
                    writer.Write( country );
                    writer.Write( locale );
                    
                    // Ver.161121 추가 ( 게임서버에서 검증할 AssetBundle 버전 )
                    writer.Write(command.assetBundleVersion);
                    
                    Static.Entity.Channel.Post(writer);
                }

                
                
                // Recorded only after the request is posted, so LastConnection names a login
                // server that accepted the connection.
                Static.Entity.LastConnection.SetLoginServer(command.ip,command.port);
                
                

                return new Logining();
            }
        }

        /// <summary>
        /// Handles the login reply. openFailError is the cause OnClose reports, and each handler
        /// sets it before forcing a disconnect so that the close carries the real reason.
        /// </summary>
        class Logining : Logic.NProtocol.NState.IState
        {
            /// <summary>
            /// Default cause for a close that no handler triggered.
            /// </summary>
            NEvent.Error openFailError = NEvent.Error.LoginingDisconnect ;

            public Logining()
            {
            }

            public override string GetName()
            {
                return "CN_IdLogin.Logining" ;
            }

            /// <summary>
            /// Every disconnect in this state ends here, including those the packet handlers force:
            /// the failure event fires unless paused, the channel is dropped and the state returns
            /// to Init.
            /// </summary>
            public override IState OnClose()
            {
                if( Static.Entity.Session.Pause == false )
                {
                    NEvent.Static.Base.OnOpenFail( openFailError );
                }
                Static.Entity.Channel = null;
                return Logic.NProtocol.NState.Static.Init ;
            }

            /// <summary>
            /// Reads one uint and forwards it to Login.OnWait; the handler does not pick a next
            /// state.
            /// </summary>
            private IState OnWait(Reader reader)
            {
                bool runCheck = true;
                
                bool runCheck_1;
                uint number;
                runCheck_1 = reader.Read(out number);
                Trace.Assert(runCheck==runCheck_1);

                NEvent.Static.Login.OnWait(number);

                return null;

            }

            /// <summary>
            /// A failed ack sets LoginFail as the cause and disconnects; OnClose then reports it
            /// and returns to Init.
            /// </summary>
            private IState OnLogin(Reader reader)
            {
                using( Code.Ack ack = new Code.Ack(reader) )
                {
                    if(ack.Success == false)
                    {
                        openFailError = NEvent.Error.LoginFail ;
                        Logic.Static.Infra.TryDisconnect(Static.Entity.Channel, "Logining.SN_Login DeserializeAck fail");
                        return null ;
                    }

                
                    // Success body, in order: server version string, game server list, validate
                    // key, then an optional server time.
                    bool  runCheck ;
                    string serverVersion ;
                    int validateKey = 0 ;
                    runCheck = reader.Read( out serverVersion );

                    NSystem.Static.Trace.WriteLine("ServerVersion : " + serverVersion);
                
                
                    // Entries from an earlier login are cleared before this reply's list is read.
                    Static.Entity.GameServer.ClearList();
                    Static.Entity.GameServer.Deserialize( reader ) ;

                    // The key is added to the stored hash key by CN_Validate.Send below.
                    reader.Read( out validateKey );

                    DateTime serverTime ;
                    // If the reply has no readable time, the clock opens with the local time
                    // instead.
                    if( reader.Read( out serverTime ) )
                    {
                        Swift.Infra.Clock.Static.ServerTime.Open( serverTime );
                    }
                    else
                    {
                        Swift.Infra.Clock.Static.ServerTime.Open( System.DateTime.Now );
                    }

                    // The login event fires and the validate request goes out before the state
                    // becomes Login, which is the state QA_Away.Execute requires.
                    NEvent.Static.Login.OnLogin() ;

                    CN_Validate.Send( validateKey );

                    return Logic.NProtocol.NState.Static.Login ;
                }
            }


            /// <summary>
            /// Skips past the version string, reads the QA_Away fields in struct order,
            /// disconnects, and passes them to LoginAwayDisconnecting, which reconnects once the
            /// close arrives.
            /// </summary>
            private IState OnLoginAway(Reader reader)
            {
                bool        runCheck = true;
                bool        runCheck_1  ;
                string      version     ;
                QA_Away     qa_away = new QA_Away() ;

                runCheck_1  = reader.Read( out version );

                runCheck_1 = reader.Read( out qa_away.extraHandle ) ;
                runCheck_1 = reader.Read( out qa_away.handleKey   ) ;
                runCheck_1 = reader.Read( out qa_away.handleFrame ) ;
                runCheck_1 = reader.Read( out qa_away.otp         ) ;
                runCheck_1 = reader.Read( out qa_away.ip          ) ;
                runCheck_1 = reader.Read( out qa_away.port        ) ;
                runCheck_1 = reader.Read( out qa_away.infraIndex  ) ;
                runCheck_1 = reader.Read( out qa_away.channelIndex) ;
                runCheck_1 = reader.Read( out qa_away.groupIndex  ) ;
                Trace.Assert(runCheck==runCheck_1);
                

                // openFailError is left alone because LoginAwayDisconnecting replaces Logining, so
                // its OnClose handles this close instead.
                Logic.Static.Infra.TryDisconnect(Static.Entity.Channel, "Logining.SN_LoginAway Away" ) ;

                return new LoginAwayDisconnecting( qa_away );
            }


            /// <summary>
            /// Dispatches by packet code; the regular login reply uses the same code as the
            /// CN_IdLogin request. Any other code sets LoginingWrongPacket and disconnects, with
            /// the code in hex in the reason text.
            /// </summary>
            public override IState OnPacket( Reader reader )
            {
                if( reader.Code == 268501154u )
                {
                    return OnWait( reader );
                }

                if( reader.Code == Logic.NProtocol.NCode.Login.CN_IdLogin )
                {
                    return OnLogin( reader );
                }

                if( reader.Code == 268501156u )
                {
                    return OnLoginAway( reader );
                }


                openFailError = NEvent.Error.LoginingWrongPacket;
                Logic.Static.Infra.TryDisconnect(Static.Entity.Channel, "Logining.SN_Login not packetcode : " + reader.Code.ToString("X") );
                return null ;
            }
        }

        /// <summary>
        /// Waits for the login channel to close, then connects to the game server address taken
        /// from the away reply.
        /// </summary>
        class LoginAwayDisconnecting : Logic.NProtocol.NState.IState
        {
            QA_Away command ;

            public LoginAwayDisconnecting( QA_Away command )
            {
                this.command = command ;
            }


            public override string GetName()
            {
                return "LoginAway.Disconnecting" ;
            }

            public override IState OnClose()
            {
                Static.Entity.Channel = 
                    Static.Infra.TryConnect( command.ip , command.port ) ;

                return new LoginAwayConnecting( command );
            }

        }

        /// <summary>
        /// Joins the game server once the new connection opens.
        /// </summary>
        class LoginAwayConnecting : Logic.NProtocol.NState.IState
        {
            QA_Away command ;

            public LoginAwayConnecting( QA_Away command )
            {
                this.command = command ;
            }

            public override string GetName()
            {
                return "LoginAway.Connecting" ;
            }

            public override IState OnOpen( bool success )
            {
                // Failure clears user and game server data and drops the channel; the close event
                // is skipped while paused.
                if( success == false )
                {
                    if( Logic.Static.Entity.Session.Pause == false )
                    {
                        NEvent.Static.Base.OnClose() ;
                    }
                    Static.Entity.User.Clear();
                    Static.Entity.GameServer.Close();
                    Static.Entity.Channel = null;
                    return Logic.NProtocol.NState.Static.Init ;
                }

                // The game server is recorded and opened with its three indexes, and the group
                // stored in Session, before the join request is posted.
                Static.Entity.LastConnection.SetGameServer(command.ip, command.port, command.infraIndex);
                
                Static.Entity.GameServer.Open( command.infraIndex , command.channelIndex , command.groupIndex );
                Static.Entity.Session.ServerGroupIndex = command.groupIndex ;

                // The join request uses the same code that LoginAwayJoining expects on the reply;
                // the body is Version, the three handle fields, otp and the Session DeviceInfo.
                Writer writer = new Writer( 268632487u ) ;
                writer.Write( Static.Entity.Version );
                writer.Write( command.extraHandle );
                writer.Write( command.handleKey );
                writer.Write( command.handleFrame );
                writer.Write( command.otp );
                writer.Write( Static.Entity.Session.DeviceInfo );
                Static.Entity.Channel.Post(writer);

                return new LoginAwayJoining() ;
            }

        }

        /// <summary>
        /// Waits for the join reply; any failure disconnects and lets OnClose do the cleanup.
        /// </summary>
        class LoginAwayJoining : Logic.NProtocol.NState.IState
        {
            public LoginAwayJoining()
            {
            }

            public override string GetName()
            {
                return "LoginAway.Joining" ;
            }

            /// <summary>
            /// Same cleanup as a failed connect in LoginAwayConnecting.
            /// </summary>
            public override IState OnClose()
            {
                if( Static.Entity.Session.Pause == false )
                {
                    NEvent.Static.Base.OnClose() ;
                }
                Static.Entity.User.Clear();
                Static.Entity.GameServer.Close();
                Static.Entity.Channel = null;
                return Logic.NProtocol.NState.Static.Init ;
            }

            public override IState OnPacket( Reader reader )
            {
                // Only the join reply is accepted; any other code disconnects without reading the
                // body.
                if(reader.Code != 268632487u )
                {
                    Logic.Static.Infra.TryDisconnect(Static.Entity.Channel, "LoginAway.QA_QuickJoin not packetcode" ); 
                    return null;
                }

                using( Code.Ack ack = new Code.Ack(reader) )
                {
                    if(ack.Success == false)
                    {
                        Logic.Static.Infra.TryDisconnect(Static.Entity.Channel, "LoginAway.QA_QuickJoin DeserializeAck fail"); 
                        return null;
                    }

                    DateTime serverTime ;

                    // Unlike OnLogin, the server time is used without checking whether the read
                    // succeeded.
                    reader.Read( out serverTime ) ;
                    Swift.Infra.Clock.Static.ServerTime.Open( serverTime );

                    // User data is reset and control enabled before entering Run.
                    Logic.Static.Entity.User.Clear();
                    Logic.Static.Entity.User.Property.Control.Enable = true;

                    return Logic.NProtocol.NState.Static.Run;
                }
            }
        }
    }
}
