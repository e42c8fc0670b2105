/*
 * Posts a world packet holding the current server tick, then a terrain index, the x position and
 * the right and buffFreezer flags. Send builds the command and runs Execute straight away.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
	public class CQ_ReviveReturn : ICommand
	{
		private ushort terrainIndex;
		private int  x;
		private bool right;
		private bool buffFreezer;

		public CQ_ReviveReturn(ushort terrainIndex, int x, bool right, bool buffFreezer)
		{
			this.terrainIndex = terrainIndex;
			this.x            = x;
			this.right        = right;
			this.buffFreezer  = buffFreezer;
		}

		public string Description
		{
			get { return string.Format("World.CQ_ReviveReturn {0} / {1} / {2} / {3}", this.terrainIndex, this.x, this.right, this.buffFreezer); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.World.CQ_ReviveReturn);
			{
				System.UInt64 serverTick = Static.Entity.ServerTick;
				writer.Write(serverTick);
			}
			// Four fields follow the tick in this order, with no useHyper flag. Changing the order
			// or a field's type changes what is posted.
			writer.Write(this.terrainIndex);
			writer.Write(this.x);
			writer.Write(this.right);
			writer.Write(this.buffFreezer);

			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort terrainIndex, int x, bool right, bool buffFreezer)
		{
			CQ_ReviveReturn command = new CQ_ReviveReturn(terrainIndex, x, right, buffFreezer);
			command.Execute();
		}
	}
}
