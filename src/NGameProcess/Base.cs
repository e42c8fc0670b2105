/*
 * Receives the lobby connection's basic events for Logic.NEvent.IBase and mostly turns them into
 * lines in ClientLogic.Log.ServerLog. Two callbacks change the screen. OnClose shows a failure
 * message, closes the keyboard and starts the title flow, but only while a lobby object exists.
 * OnAck logs each failed acknowledgement with its result and error in hex, then either opens the
 * existing-nickname popup for one code and error pair or passes the error to the generic server
 * failure message. The XML, pause, repause, resume and entry-run callbacks are empty.
 */
using System.Collections.Generic;

namespace NGameProcess
{
    namespace NLobby
    {
        namespace NHandler
        {
            namespace NSwift
            {
                /// <summary>
                /// No state is kept, so every callback works only from its arguments and from
                /// static lobby, log and UI accessors.
                /// </summary>
                class Base : Logic.NEvent.IBase
                {
                    public Base()
                    {
                    }

                    public void OnClose()
                    {
                        // With no lobby object the close is ignored entirely, so nothing is logged
                        // and the title flow is not restarted.
                        if( null == NGameObject.NObject.Static.Instance.Lobby )
                            return;

                        // A fixed error code and a zero ack code are passed here, so the failure
                        // message does not depend on any ack.
                        NLobby.NFunction.NotifyServerMessage.FailMessage( 0x99999999u, 0 );

                        ClientLogic.Log.ServerLog.Add("NLobby.OnClose");

                        // The keyboard is closed before the title flow starts, so an open text
                        // input does not carry over to the title screen.
                        NGameProcess.NStatic.Keyboard.Close();

                        NTitle.Facade.Start();
                    }

                    public void OnOpenFail( Logic.NEvent.Error error )
                    {
                        ClientLogic.Log.ServerLog.Add("NLobby.OnOpenFail : " + error);
                    }

                    public void OnAck( Logic.NProtocol.Code.Ack ack )
                    {
                        // X8 pads the code to eight uppercase hex digits, so a code of 0x1A is
                        // logged as "NLobby.Ack[0x0000001A] : ".
                        var str = "NLobby.Ack[0x" + ack.Code.ToString("X8") + "] : ";

                        // A successful ack is only logged and never reaches the popup or
                        // failure-message branches below.
                        if( ack.Success )
                        {
                            str += "SUCCESS";
                            ClientLogic.Log.ServerLog.Add( str );
                            return;
                        }

                        // Result 1 and 100 get named labels and any other result is written as its
                        // decimal number. For example, Result 100 with Error 5 logs "... : FAILURE
                        // / Swift : 0x00000005".
                        switch( ack.Result )
                        {
                            case 1 :
                                str += "FAILURE / Server : ";
                                break;
                            case 100 :
                                str += "FAILURE / Swift : ";
                                break;
                            default :
                                str += "FAILURE / " + ack.Result + " : ";
                                break;
                        }
                        str += "0x";
                        str += ack.Error.ToString( "X8" );
                        ClientLogic.Log.ServerLog.Add( str );

                        // The code and the error must both match this pair. Only then does the
                        // nickname popup replace the generic failure message, and the failure
                        // message is skipped.
                        if ( ack.Code == 0x100301A1u && ack.Error == 0x1003000Au)
                        {
                            NLobby.NFunction.LobbyPopup.OpenExistNickPopup();
                            return;
                        }

                        NLobby.NFunction.NotifyServerMessage.FailMessage( ack.Error, ack.Code );
                    }

                    public void OnFailure( uint desc )
                    {
                        ClientLogic.Log.ServerLog.Add("NLobby.OnFailure / " + desc);
                    }

                    public void OnFailure( string desc )
                    {
                        ClientLogic.Log.ServerLog.Add( "NLobby.OnFailure / " + desc );
                    }

                    public void OnWarning( string desc )
                    {
                        ClientLogic.Log.ServerLog.Add("NLobby.OnWarning / " + desc);
                    }

                    public void OnXmlMessage( string xmlMessage )
                    {
                    }

                    /// <summary>
                    /// Each entry is appended after a "/", so ["a","b"] logs "NLobby.OnMessage/a/b"
                    /// and an empty list logs just "NLobby.OnMessage", both followed by CRLF.
                    /// </summary>
                    public void OnMessage( List<string> messageList )
                    {
                        var message = "NLobby.OnMessage";
                        foreach ( var m in messageList )
                        {
                            message = message + "/" + m;
                        }
                        message += "\r\n";

                        ClientLogic.Log.ServerLog.Add( message );
                    }

                    /// <summary>
                    /// Built the same way as OnMessage but with the "NLobby.OnDebug" prefix.
                    /// </summary>
                    public void OnDebug( List<string> messageList )
                    {
                        var message = "NLobby.OnDebug";
                        foreach ( var m in messageList )
                        {
                            message = message + "/" + m;
                        }
                        message += "\r\n";

                        ClientLogic.Log.ServerLog.Add( message );
                    }

                    public void OnPause()
                    {
                    }

                    public void OnRepause()
                    {
                    }

                    public void OnResume()
                    {
                    }

                    public void OnEntryRun()
                    {
                    }
                }
            }
        }
    }
}
