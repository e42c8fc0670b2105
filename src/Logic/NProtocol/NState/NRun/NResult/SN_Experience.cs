/*
 * Updates the local user's experience from a server notice. It reads the user's gain, a second
 * gain value, the party gain and the new total, then stores the total. It raises the user's own
 * gain event when that gain is positive, and the party-gain event otherwise.
 */
using System;
using Player = Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NResult
{
	internal class SN_Experience : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_Experience; } }
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			Int32 getExperience;
			Swift.Infra.Trace.Assert( reader.Read(out getExperience) );
			
			Int32 getEx;
			Swift.Infra.Trace.Assert( reader.Read(out getEx) );
			
			Int32 getPartyExperience;
			Swift.Infra.Trace.Assert( reader.Read(out getPartyExperience) );
			
			Int64 currentExperience;
			Swift.Infra.Trace.Assert( reader.Read(out currentExperience) );
			
			// 내 경험치 최신화.
			Logic.Static.Entity.User.Property.Player.Experience = currentExperience;
			
			// 래이드경험치 최신화. 파티/파티원에 경험치를 자기 자신만 받을 수 있지만, 클라에서 불필요하게 버튼을 제어할 필요가 없으니...
			if( 0 < getExperience ){	// 내가 경험치를 받았으면
				// Only this overload also receives getEx; a gain of zero or below takes the party
				// branch instead.
				Logic.NEvent.Static.GameResult.OnExperience( getExperience, getEx, currentExperience );
			}else				// 아니면
			{
				Player.Party party = Logic.Static.Entity.User.Property.Player.Party;
				if( null != party ){
					// The party's checkTime becomes the server clock's local time minus one
					// second.
					party.checkTime = Swift.Infra.Clock.Static.ServerTime.LocalTime().AddSeconds(-1);
				}
				// The party overload gets the party gain and the new total, without the second
				// gain value.
				Logic.NEvent.Static.GameResult.OnExperience( getPartyExperience, currentExperience );
			}
		}
	}
}
