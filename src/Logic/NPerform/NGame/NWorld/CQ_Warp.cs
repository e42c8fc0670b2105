/*
 * Posts a warp packet made of the current server tick, the x position, the right flag and a warp
 * index on the entity's channel. Send builds and executes the command in one step.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
	public class CQ_Warp : ICommand
	{
		private int    x;
		private bool   right;
		private ushort warpIndex;

		public CQ_Warp(int x, bool right, ushort warpIndex)
		{
			this.x         = x;
			this.right     = right;
			this.warpIndex = warpIndex;
		}

		public string Description
		{
			get { return string.Format("World.CQ_Warp {0} / {1} / {2}", this.x, this.right, this.warpIndex); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.World.CQ_Warp);
			{
				// The tick is read at Execute time, so it reflects when the packet is built, not
				// when the command was constructed.
				System.UInt64 serverTick = Static.Entity.ServerTick;
				writer.Write(serverTick);
			}
			writer.Write(this.x);
			writer.Write(this.right);
			writer.Write(this.warpIndex);

			Static.Entity.Channel.Post(writer);
		}

		public static void Send(int x, bool right, ushort warpIndex)
		{
			CQ_Warp command = new CQ_Warp(x, right, warpIndex);
			command.Execute();
		}
	}
}
