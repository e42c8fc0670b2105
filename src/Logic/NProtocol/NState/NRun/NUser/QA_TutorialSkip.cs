/*
 * Handles the tutorial skip reply: after a successful ack it reads a TutorialSkip table index,
 * resolves its flyweight and raises OnSkipTutorial with it, without storing anything on the user.
 */
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class QA_TutorialSkip : IPacket
	{
		public QA_TutorialSkip()
		{
		}

		public uint Code { get { return Logic.NProtocol.NCode.Game.User.QA_TutorialSkip; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}

				ushort indexValue;
				check = reader.Read(out indexValue);

				Swift.Infra.Trace.Assert(check == true);

				NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight = NTable.NFlyweight.NStatic.TutorialSkip.Static.Instance.Container.SearchIndex(indexValue);
				// The assert expects the index to exist in the TutorialSkip table.
				Swift.Infra.Trace.Assert(null != flyweight);

				Logic.NEvent.Static.GameUser.OnSkipTutorial(flyweight);
			}
		}
	}
}
