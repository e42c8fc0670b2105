/*
 * Builds a world packet from the current server tick followed by a terrain index, the x position
 * and the right, buffFreezer and useHyper flags, then posts it on the entity's channel. Send
 * builds the command and runs Execute at once. Description lists the same five values in the order
 * they are written.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
	public class CQ_ReviveItem : ICommand
	{
		private ushort terrainIndex;
		private int  x;
		private bool right;
		private bool buffFreezer;
		private bool useHyper;

		public CQ_ReviveItem(ushort terrainIndex, int x, bool right, bool buffFreezer, bool useHyper)
		{
			this.terrainIndex = terrainIndex;
			this.x            = x;
			this.right        = right;
			this.buffFreezer  = buffFreezer;
			this.useHyper     = useHyper;
		}

		public string Description
		{
			get { return string.Format("World.CQ_ReviveItem {0} / {1} / {2} / {3} / {4}", this.terrainIndex, this.x, this.right, this.buffFreezer, this.useHyper); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.World.CQ_ReviveItem);
			{
				// The tick is read when Execute runs, not when the command is built, so a command
				// executed later carries the later tick.
				System.UInt64 serverTick = Static.Entity.ServerTick;
				writer.Write(serverTick);
			}
			writer.Write(this.terrainIndex);
			writer.Write(this.x);
			writer.Write(this.right);
			writer.Write(this.buffFreezer);
			writer.Write(this.useHyper);

			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort terrainIndex, int x, bool right, bool buffFreezer, bool useHyper)
		{
			CQ_ReviveItem command = new CQ_ReviveItem(terrainIndex, x, right, buffFreezer, useHyper);
			command.Execute();
		}
	}
}
