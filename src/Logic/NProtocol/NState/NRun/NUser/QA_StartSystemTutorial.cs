/*
 * Handles the system tutorial start reply. It does not return early on a failed ack: it always
 * reads the tutorial step and passes it to OnStartSystemTutorial together with ack.Success.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_StartSystemTutorial : IPacket
	{
		public QA_StartSystemTutorial()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_StartSystemTutorial; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				short tutorialStep;
				check = reader.Read(out tutorialStep);
				Swift.Infra.Trace.Assert(check == true);

				Logic.NEvent.Static.GameUser.OnStartSystemTutorial(tutorialStep, ack.Success);
			}
		}
	}
}
