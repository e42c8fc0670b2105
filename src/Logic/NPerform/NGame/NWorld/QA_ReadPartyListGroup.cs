/*
 * Posts a party list group query holding a type, a search index and the automatic join flag,
 * written in that order with no server tick. Send first clears PartyGroup.LoadGroupSuccess, then
 * builds and executes the command.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
	public class QA_ReadPartyListGroup : ICommand
	{
		private ushort mType;
		private ushort searchIndex;
		private bool bAutomaticJoinState;

		public QA_ReadPartyListGroup(ushort mType, ushort searchIndex, bool bAutomaticJoinState)
		{
			this.mType = mType;
			this.searchIndex = searchIndex;
			this.bAutomaticJoinState = bAutomaticJoinState;
		}

		public string Description
		{
			get { return string.Format("World.QA_ReadPartyListGroup {0}, {1}, {2}", this.mType, this.searchIndex, this.bAutomaticJoinState); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.World.QA_ReadPartyListGroup);
			writer.Write(this.mType);
			writer.Write(this.searchIndex);
			writer.Write(this.bAutomaticJoinState);

			Static.Entity.Channel.Post(writer);
		}

		/// <summary>
		/// bAutomaticJoinState defaults to false, so callers passing two arguments send false.
		/// </summary>
		public static void Send(ushort mType, ushort searchIndex, bool bAutomaticJoinState = false)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Logic.NFeature.PartyGroup partyGroup = Static.Entity.PartyGroup;
			// The flag is reset before the post and only here in Send. Execute on its own leaves
			// LoadGroupSuccess as it was.
			partyGroup.LoadGroupSuccess = false;

			QA_ReadPartyListGroup command = new QA_ReadPartyListGroup(mType, searchIndex, bAutomaticJoinState);
			command.Execute();
		}
	}
}
