/*
 * Handles the nickname change reply. A failure passes the error code to the fail event. A success
 * reads the new name and a time, stores the name on the player and the time as the nickname change
 * time, then raises the event.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	using System;
	using Swift.Infra;
	class QA_NicknameChange : IPacket
	{
		/*
		 *  NicknameChange (닉네임 변경권)
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_NicknameChange;
			}
		}
		
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			using ( Code.Ack ack = new Code.Ack( reader ) )
			{
				if ( false == ack.Success )
				{
					Logic.NEvent.Static.GameItem.OnNicknameChangeFail( ack.Error );
					return;
				}

				bool bsuccess;
				string charName = string.Empty;				bsuccess = reader.Read( out charName );
				DateTime dateTime;							bsuccess = reader.Read( out dateTime );	Trace.Assert( success == bsuccess );
				Logic.Static.Entity.User.Property.Player.SetCharName( charName );
				Logic.Static.Entity.User.Property.TimeRecord.NicknameChangeTime = dateTime;

				Logic.NEvent.Static.GameItem.OnNicknameChange( );
			}
		}
	}
}
