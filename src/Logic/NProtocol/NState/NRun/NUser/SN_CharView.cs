/*
 * Handles a character view payload. After a successful ack it reads a character number and a user
 * handle, then builds a View from the rest of the packet. The view is stored in the shared
 * UserView tree under that character number. When OnMergeProgress reports the entry complete,
 * OnCompleteView fires and the entry is removed.
 */
using System.Collections.Generic;

using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NUser
{
	internal class SN_CharView : IPacket
	{
		public SN_CharView()
		{
		}

		public uint Code { get { return 268634385u; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool check = true;

			using (NProtocol.Code.Ack ack = new Code.Ack(reader))
			{
				if (ack.Success == false)
				{
					return;
				}

				ulong charNo;
				check = reader.Read(out charNo);
				Swift.Infra.Trace.Assert(check == true);

				uint userHandle;
				check = reader.Read(out userHandle);
				Swift.Infra.Trace.Assert(check == true);

				NFeature.View view = new NFeature.View(charNo, userHandle, reader);

				NConfig.UserView.Info item = null;
				// The tree entry is created on first use and stays in the tree across packets
				// until the merge reports completion.
				if (NConfig.Static.UserView.Tree.TryGetValue(charNo, out item) == false)
				{
					item = new NConfig.UserView.Info();
					NConfig.Static.UserView.Tree.Add(charNo, item);
				}

				item.view = view;
				bool isUserMerge = NConfig.UserView.OnMergeProgress(item, NConfig.UserView.EProgress.CharView);
				if (isUserMerge == true)
				{
					Logic.NEvent.Static.GameJoin.OnCompleteView(item);
					// The entry is removed only after OnCompleteView has received it.
					NConfig.Static.UserView.Tree.Remove(charNo);
				}
			}
		}
	}
}
