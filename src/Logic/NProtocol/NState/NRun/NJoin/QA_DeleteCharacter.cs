/*
 * Handles the server's answer to a character deletion request. After a successful ack it reads the
 * character number and a leave flag. With the flag set, it removes the character from the
 * account's tree and clears any burning-character stock tied to it. Without the flag, it keeps the
 * entry and stamps it as pending leave. Either path that finds the character ends by raising the
 * delete-character event, while an unknown number raises a warning and stops.
 */
using System;
using System.Collections.Generic;

namespace Logic.NProtocol.NState.NRun.NJoin
{
	class QA_DeleteCharacter : IPacket
	{
		public UInt32 Code { get { return Logic.NProtocol.NCode.Game.Join.QA_DeleteCharacter; } }

		public QA_DeleteCharacter()
		{
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool checker = true;

			// The ack is consumed before the payload; a failed ack returns without changing any
			// account state.
			using (Code.Ack ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
					return;

				bool read;
				long charNo;
				// charNo must be read before leaveChar, matching the packet layout.
				read = reader.Read(out charNo); Swift.Infra.Trace.Assert(checker == read);
				bool leaveChar;
				read = reader.Read(out leaveChar);  Swift.Infra.Trace.Assert(checker == read);

				DateTime serverTime = Swift.Infra.Clock.Static.ServerTime.LocalTime ();
				if (leaveChar)
				{
					// Remove yields false when the number is not in the tree, which leads to the
					// warning path and skips the delete event.
					bool removeTree = Logic.Static.Entity.Account.CharacterTree.Remove(charNo);
					if (false == removeTree)
					{
						Logic.NEvent.Static.Base.OnWarning("Join.QA_DeleteCharacter not exist charNo " + charNo);
						return;
					}

					Logic.NTable.NFlyweight.NEvent.BurningCharacter.Flyweight burningCharacter = Logic.NTable.NFlyweight.NEvent.BurningCharacter.Static.Instance.GetActive (serverTime);
					if (null != burningCharacter)
					{
						Logic.NFeature.NProperty.AccountLimiter.Stock stock = Logic.Static.Entity.Account.AccountLimiter.Search(
							Logic.NFeature.NProperty.AccountLimiter.EType.burningCharacter, 
							(int) burningCharacter.Index.Value);
						// Only a stock whose key equals this character is reset; a stock held for
						// another character stays as it is.
						if (null != stock && stock.key == charNo )
						{
							stock.key = 0; // 스톡을 0으로 만든다. 
							Logic.NEvent.Static.GameOperate.OnBurningCharacter(burningCharacter.Index.Value, 0); // 이벤트를 요청하면 UI에 0으로 갱신
						}
					}
				} 
				else 
				{
					Logic.NFeature.Account.CharacterData character;
					if ( false == Logic.Static.Entity.Account.CharacterTree.TryGetValue(charNo, out character) )
					{
						Logic.NEvent.Static.Base.OnWarning("Join.QA_DeleteCharacter not exist charNo " + charNo);
						return;
					}
					// The entry stays in the tree here, flagged with joinFlag and the server time
					// as its leave time.
					character.joinFlag = true;
					character.leaveTime = serverTime;
				}
				
				Logic.NEvent.Static.GameJoin.OnDeleteCharacter(charNo);
			}
		}
	}
}
