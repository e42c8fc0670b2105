/*
 * Requests quick entry into an expedition by fly index and mode, with a useAway flag. Execute
 * posts all three values and then installs an away callback that holds the index and mode. When
 * the channel is left, the callback sends the request again with useAway false.
 */
using Swift.Infra.Network.Packet;
using static Logic.NFeature.GameServer;
using ICommand    = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 01. 빠른참가
	public class QA_QuickEnter : ICommand
	{
		private int  expeditionFlyIndex = 0;
		private int  modeType           = 0;
		/// <summary>
		/// The default of true matches the optional parameter of Send, so callers that omit the
		/// flag send true.
		/// </summary>
		private bool useAway            = true;

		public QA_QuickEnter(int expeditionFlyIndex, int modeType, bool useAway)
		{
			this.expeditionFlyIndex = expeditionFlyIndex;
			this.modeType = modeType;
			this.useAway  = useAway;
		}

		public string Description { get { return string.Format("Expedition.QA_QuickEnter : {0} / {1}", expeditionFlyIndex, modeType); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.QA_QuickEnter);
			writer.Write(expeditionFlyIndex);
			writer.Write(modeType);
			// The flag is written last, after the two ints.
			writer.Write(useAway);
			Static.Entity.Channel.Post(writer);

			// This replaces any away callback set earlier; the replay request installs its own
			// callback in turn.
			Static.Entity.GameServer.AwayCallback = new AwayCallback(expeditionFlyIndex, modeType);
		}

		public static void Send(int expeditionFlyIndex, int modeType, bool useAway = true)
		{
			QA_QuickEnter that = new QA_QuickEnter(expeditionFlyIndex, modeType, useAway);
			that.Execute();
		}

		private class AwayCallback : IAwayCallback
		{
			public int expeditionFlyIndex = 0;
			public int modeType           = 0;

			public AwayCallback(int expeditionFlyIndex, int modeType)
			{
				this.expeditionFlyIndex = expeditionFlyIndex;
				this.modeType           = modeType;
			}

			public void OnChannelAway()
			{
				// The replay always sends useAway false, whatever the first request sent.
				QA_QuickEnter.Send(expeditionFlyIndex, modeType, false);
			}
		}
	}
}
