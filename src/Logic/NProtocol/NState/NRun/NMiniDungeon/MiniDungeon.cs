/*
 * Handles mini dungeon replies that share one pattern: a failed ack raises an error event or is
 * ignored, and a successful one copies decoded values onto the user's mini dungeon property before
 * raising an event. Entering and continuing a challenge share the ticket, seconds and monster set
 * fields, and continuing also carries a death count. Buying a buff yields a list of skill indices,
 * and revive only refreshes the remaining seconds.
 */
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.Network.Packet;
using Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NMiniDungeon
{
	internal class QA_ContinueChallenge : IPacket
	{
		public QA_ContinueChallenge() { }
		
		#region IPacket implementation
		
		public uint Code
		{
			get { return Logic.NProtocol.NCode.Game.MiniDungeon.QA_ContinueChallenge; /*268,636,674*/ }
		}
		
		public void Execute(Reader reader)
		{
			bool success = true;
			
			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(!ack.Success)
				{
					Logic.NEvent.Static.GameMiniDungeon.OnEnterError(ack.Error);
					return;
				}
				
				int remainTicket;
				success = reader.Read(out remainTicket);
				
				int remainSec;
				success = reader.Read(out remainSec);
				
				int monsterSetIndex;
				success = reader.Read(out monsterSetIndex);
				
				int deadCount = 0;
				// Only this reply carries the death count, which is stored on the collection.
				success = reader.Read(out deadCount);
				
				Trace.Assert(success == true);
				
				User user = Logic.Static.Entity.User;
				user.Property.MiniDungeon.RemainTicket = remainTicket;
				user.Property.MiniDungeon.RemainSec = remainSec;
				user.Property.MiniDungeon.MonsterSetIndex = monsterSetIndex;
				user.Property.MiniDungeon.collection.DeadCount = deadCount;
				
				// Both enter replies raise OnEnter with the same arguments.
				Logic.NEvent.Static.GameMiniDungeon.OnEnter(false,false);
			}
		}	
		#endregion
	}
	
	internal class QA_Enter : IPacket
	{
		public QA_Enter() { }
		
		#region IPacket implementation
		
		public uint Code
		{
			get { return Logic.NProtocol.NCode.Game.MiniDungeon.QA_Enter; /*268,636,675*/ }
		}
		
		public void Execute(Reader reader)
		{
			bool success = true;
			
			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(!ack.Success)
				{
					Logic.NEvent.Static.GameMiniDungeon.OnEnterError(ack.Error);
					return;
				}
				
				int remainTicket;
				success = reader.Read(out remainTicket);
				
				int remainSec;
				success = reader.Read(out remainSec);
				
				int monsterSetIndex;
				success = reader.Read(out monsterSetIndex);
				
				Trace.Assert(success == true);
				
				User user = Logic.Static.Entity.User;
				user.Property.MiniDungeon.RemainTicket = remainTicket;
				user.Property.MiniDungeon.RemainSec = remainSec;
				user.Property.MiniDungeon.MonsterSetIndex = monsterSetIndex;
				
				Logic.NEvent.Static.GameMiniDungeon.OnEnter(false,false);
			}
		}	
		#endregion
	}
	
	internal class QA_InGameBuyBuff : IPacket
	{
		public QA_InGameBuyBuff() { }
		
		#region IPacket implementation
		
		public uint Code
		{
			get { return Logic.NProtocol.NCode.Game.MiniDungeon.QA_InGameBuyBuff; /*268,636,677*/ }
		}
		
		public void Execute(Reader reader)
		{
			bool success = true;
			
			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(!ack.Success)
				{
					Logic.NEvent.Static.GameMiniDungeon.OnInGameBuyBuffError(ack.Error);
					return;
				}
				
				uint buffCount = 0;
				// A count is followed by that many 16-bit skill indices; with a count of 2, two
				// indices are read and passed on in order.
				success = reader.Read(out buffCount);

				List<ushort> buffList = new List<ushort>();

				for(int i=0; i<buffCount; i++)
				{
					ushort skillIndex;
					success = reader.Read(out skillIndex);
					buffList.Add(skillIndex);
				}

				// The assert checks the last read in the loop, or the count read itself when the
				// count is 0.
				Trace.Assert(success == true);
				
				Logic.NEvent.Static.GameMiniDungeon.OnInGameBuyBuff(buffList);
				
			}
		}	
		#endregion
	}

	internal class QA_MinidungeonRevive : IPacket
	{
		public QA_MinidungeonRevive() { }
		
		#region IPacket implementation
		
		public uint Code
		{
			get { return Logic.NProtocol.NCode.Game.MiniDungeon.QA_MinidungeonRevive; /*268,636,676*/ }
		}
		
		public void Execute(Reader reader)
		{
			bool success = true;
			
			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(!ack.Success)
				{
					// A failed revive raises no event.
					return;
				}
				
				int remainSec;
				success = reader.Read(out remainSec);
				
				Trace.Assert(success == true);
				
				User user = Logic.Static.Entity.User;
				user.Property.MiniDungeon.RemainSec = remainSec;
				
				Logic.NEvent.Static.GameMiniDungeon.OnRevivePopupClose();
				
			}
		}	
		#endregion
	}
}
