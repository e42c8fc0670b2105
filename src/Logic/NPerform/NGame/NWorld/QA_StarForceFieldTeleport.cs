/*
 * Posts the QA_StarForceFieldTeleport world packet carrying a single ushort world index. Send
 * builds and executes the command immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
	public class QA_StarForceFieldTeleport : ICommand
	{
		private ushort worldIndex;

		public QA_StarForceFieldTeleport(ushort worldIndex)
		{
			this.worldIndex = worldIndex;
		}

		public string Description
		{
			get { return string.Format("World.QA_StarForceFieldTeleport {0}", this.worldIndex); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.World.QA_StarForceFieldTeleport);
			// Only the world index follows the packet code; no server tick is written.
			writer.Write(this.worldIndex);

			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort worldIndex)
		{
			QA_StarForceFieldTeleport command = new QA_StarForceFieldTeleport(worldIndex);
			command.Execute();
		}
	}
}
