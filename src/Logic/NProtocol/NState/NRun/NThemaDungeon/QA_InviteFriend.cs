/*
 * Handles a friend invite reply. On a successful ack it reads the invited character's number (a
 * uint) and name and raises the shared invite event with them.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon
{
	class QA_InviteFriend : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.QA_InviteFriend;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(false == ack.Success)
				{
					return;
				}


				bool									result;

				uint			charNo;
				result = reader.Read(out charNo);

				string			charName;
				result = reader.Read(out charName);

				Swift.Infra.Trace.Assert(R_OK == result);
				
				GameThemaDungeon.OnInvite(charNo, charName);
			}
		}
	}
}
