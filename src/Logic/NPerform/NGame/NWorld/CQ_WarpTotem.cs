/*
 * Posts a world packet carrying one totem handle. Send builds the command and executes it
 * immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
	public class CQ_WarpTotem : ICommand
	{
		private uint totemHandle;

		public CQ_WarpTotem(uint totemHandle)
		{
			this.totemHandle = totemHandle;
		}

		public string Description
		{
			get { return string.Format("World.CQ_WarpTotem {0}", this.totemHandle); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.World.CQ_WarpTotem);
			// No server tick is written here. The handle is the packet's only field after its
			// code.
			writer.Write(this.totemHandle);

			Static.Entity.Channel.Post(writer);
		}

		public static void Send(uint totemHandle)
		{
			CQ_WarpTotem command = new CQ_WarpTotem(totemHandle);
			command.Execute();
		}
	}
}
