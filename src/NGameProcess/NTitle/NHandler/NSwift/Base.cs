using System.Collections.Generic;

namespace NGameProcess.NTitle.NHandler.NSwift
{
	/// <summary>
	/// 접속 이벤트 (타이틀).
	/// </summary>
	internal class Base : Logic.NEvent.IBase
	{
		/// <summary>
		/// 서버에 못 붙었을 때: the server gone message; the login button tries again.
		/// </summary>
		public void OnOpenFail( Logic.NEvent.Error error )
		{
			UnityEngine.Debug.LogError( "NTitle.OnOpenFail : " + error );
			ClientLogic.Log.ServerLog.Add( "NTitle.OnOpenFail : " + error );

			NFunction.SystemMessage.ServerFailMessage( 0x99999999u );
		}

		/// <summary>
		/// 서버가 끊어졌을 때: the message, and the title goes back from the server choice to its
		/// login.
		/// </summary>
		public void OnClose( )
		{
			// A close after the title is gone is left to the next scene.
			if( null == NGameObject.NObject.Static.Instance.Title )
				return;

			UnityEngine.Debug.LogError( "NTitle.OnClose" );
			ClientLogic.Log.ServerLog.Add( "NTitle.OnClose" );

			NFunction.SystemMessage.ServerFailMessage( 0x99999999u );
			NGameObject.NObject.Static.Instance.Title.State = NState.Static.Instance.ServerJoin;
		}

		/// <summary>
		/// A failed answer shows the message of its error code.
		/// </summary>
		public void OnAck( Logic.NProtocol.Code.Ack ack )
		{
			if( ack.Success )
				return;

			ClientLogic.Log.ServerLog.Add( "NTitle.Ack[0x" + ack.Code.ToString( "X8" ) + "] : FAILURE / 0x" + ack.Error.ToString( "X8" ) );
			NFunction.SystemMessage.ServerFailMessage( ack.Error, ack.Code );
		}

		/// <summary>
		/// 오류 코드: the login server's failure notice, shown before it closes the connection.
		/// </summary>
		public void OnFailure( uint desc )
		{
			ClientLogic.Log.ServerLog.Add( "NTitle.OnFailure / " + desc );
			NFunction.SystemMessage.ServerFailMessage( desc );
		}

		public void OnFailure( string desc )
		{
			ClientLogic.Log.ServerLog.Add( "NTitle.OnFailure / " + desc );
		}

		public void OnWarning( string desc )
		{
			ClientLogic.Log.ServerLog.Add( "NTitle.OnWarning / " + desc );
		}

		public void OnMessage( List<string> messageList )
		{
			ClientLogic.Log.ServerLog.Add( "NTitle.OnMessage/" + string.Join( "/", messageList ) );
		}

		public void OnXmlMessage( string xmlMessage )
		{
		}

		public void OnDebug( List<string> messageList )
		{
			ClientLogic.Log.ServerLog.Add( "NTitle.OnDebug/" + string.Join( "/", messageList ) );
		}

		/// <summary>
		/// The title keeps no session to pause, resume or run: Session.Reconnectable is set only in the field.
		/// </summary>
		public void OnPause( )
		{
		}

		public void OnRepause( )
		{
		}

		public void OnResume( )
		{
		}

		public void OnEntryRun( )
		{
		}
	}
}
