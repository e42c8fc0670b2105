/*
 * Posts a world transfer packet made of the current server tick, the x position, the right flag, a
 * transfer index and an NPC handle. Send builds the command and calls Execute at once.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
	public class CQ_Transfer : ICommand
	{
		private int    x;
		private bool   right;
		private ushort transferIndex;
		private uint   npcHandle;

		/// <summary>
		/// The npcIndex argument is stored in npcHandle and written as a uint, matching the name
		/// Send uses for it.
		/// </summary>
		public CQ_Transfer(int x, bool right, ushort transferIndex, uint npcIndex)
		{
			this.x             = x;
			this.right         = right;
			this.transferIndex = transferIndex;
			this.npcHandle     = npcIndex;
		}

		public string Description
		{
			get { return string.Format("World.CQ_Transfer {0} / {1} / {2} / {3}", this.x, this.right, this.transferIndex, this.npcHandle); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.World.CQ_Transfer);
			{
				// The tick is taken from Static.Entity at Execute time, ahead of the four command
				// fields.
				System.UInt64 serverTick = Static.Entity.ServerTick;
				writer.Write(serverTick);
			}
			writer.Write(this.x);
			writer.Write(this.right);
			writer.Write(this.transferIndex);
			writer.Write(this.npcHandle);

			Static.Entity.Channel.Post(writer);
		}

		public static void Send(int x, bool right, ushort transferIndex, uint npcHandle)
		{
			CQ_Transfer command = new CQ_Transfer(x, right, transferIndex, npcHandle);
			command.Execute();
		}
	}
}
