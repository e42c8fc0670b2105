/*
 * Asks the login server to move the player to a game server group and then follows the reply.
 * Execute runs only in the Login state: it stores the group in Session, posts the request and
 * installs Away. Away accepts only the matching reply. A failed ack closes the channel and reports
 * OnAwayFail unless paused, while a success reads an Away context, applies any dev game address
 * and hands the context to Logic.NPerform.Away. A close while in Away returns to Init.
 */
using Swift.Infra;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;
using Logic.NProtocol;
using Logic.NProtocol.NState;
using Logic.NEvent ;

namespace Logic.NPerform.NLogin
{
    public class QA_Away : ICommand
    {
        private ushort groupIndex ;

        public QA_Away( ushort groupIndex )
        {
            this.groupIndex   = groupIndex ;
        }

        public string Description
        {
            get
            {
                return string.Format( "Login.QA_Away : {0}" , groupIndex ) ;
            }
        }

        public void Execute()
        {
            if( Logic.Static.Entity.State != Logic.NProtocol.NState.Static.Login )
                return ;

            // Set before the reply arrives, so it stays set even if the move fails.
            Static.Entity.Session.ServerGroupIndex = groupIndex ;
            
            Writer writer = new Writer(Logic.NProtocol.NCode.Login.QA_Away);
            writer.Write( groupIndex );
            Static.Entity.Channel.Post(writer);

            // Installed after the post; the reply is then handled by Away.OnPacket.
            Logic.Static.Entity.State = new Away();
        }

        public static void Send(  ushort groupIndex )
        {
            QA_Away command = new QA_Away( groupIndex ) ;
            command.Execute();
        }

        public class Away: IState
        {

            public Away()
            {
            }

            public override string GetName()
            {
                return "QA_Away.Away" ;
            }

            /// <summary>
            /// Any close in this state returns to Init, including the closes OnPacket triggers; the
            /// event is skipped while paused.
            /// </summary>
            public override IState OnClose()
            {
                if( Static.Entity.Session.Pause == false )
                {
                    NEvent.Static.Base.OnClose();
                }
                return Logic.NProtocol.NState.Static.Init ;
            }

            public override IState OnPacket( Reader reader )
            {
                bool runCheck = true;

                // A wrong code fails the trace and closes the channel; OnClose then returns to
                // Init.
                if( reader.Code != Logic.NProtocol.NCode.Login.QA_Away )
                {
                    Trace.Fail( "Wrong Packet" );
                    Logic.Static.Entity.Channel.TryClose("Login.AwayWrongPacket");
                    return null ;
                }

                using(Code.Ack ack = new Code.Ack(reader))
                {
                    if(ack.Success == false)
                    {
                        Logic.Static.Entity.Channel.TryClose("Login.AwayFail");
                        if(Static.Entity.Session.Pause == true)
                            return null ;
                        NEvent.Static.GameJoin.OnAwayFail() ;
                        return null ;
                    }

                    bool runCheck_1 ;

                    Logic.NPerform.Away.Context context = new Logic.NPerform.Away.Context();
                    // Context fields in read order: handleKey, handleFrame, otp,
                    // locationInfraIndex, ip, port, destInfraIndex; unlike the QA_Away struct in
                    // CN_IdLogin, this reply has no extraHandle.
                    runCheck_1 = reader.Read( out context.handleKey    ) ;
                    runCheck_1 = reader.Read( out context.handleFrame  ) ;
                    runCheck_1 = reader.Read( out context.otp          ) ;
                    runCheck_1 = reader.Read( out context.locationInfraIndex) ;
                    runCheck_1 = reader.Read( out context.ip           ) ;
                    runCheck_1 = reader.Read( out context.port         ) ;
                    runCheck_1 = reader.Read( out context.destInfraIndex    ) ;
                    Trace.Assert(runCheck==runCheck_1);

                    // 다른 channel로 가는 함수는 비동기 신호용으로, 
                    // 여기서는 다른 채널로 가지 않고 game Server에 login server를 통해 붙는다. 
                    // 에이전트 초기화가 덜 되서 콜백이 불린다. ( vbyte id 받기전에 연결이 끊기는 상황 발생 )
                    Static.Entity.GameServer.AwayCallback = null;

                    // The dev override replaces only ip and port, after the reply has been fully
                    // read.
                    if( Static.GetDevConnection() != null )
                    {
                        context.ip = Static.GetDevConnection().GameIP ;
                        context.port = Static.GetDevConnection().GamePort ;
                        Trace.WriteLine(string.Format( "Dev GameConnect : {0}:{1}" , context.ip , context.port ) );
                    }

                    Logic.NPerform.Away away = new Logic.NPerform.Away( context );
                    away.Execute();

                    // The handler does not pick a next state itself; the move continues in
                    // Logic.NPerform.Away.
                    return null ;
                }
            }
        }
    }
}
