/*
 * Posts a request to extend a pet deck slot using a period index, through Send followed
 * immediately by Execute.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;

	public class CQ_ExtendPeriodFromPetDeck : ICommand
	{
		public string Description { get { return string.Format("Item.CQ_ExtendPeriodFromPetDeck : {0} / {1}", slotIndex, periodIndex); } }

		private byte		slotIndex;
		private ushort	periodIndex;
		
		public CQ_ExtendPeriodFromPetDeck (byte slotIndex, ushort periodIndex)
		{
			this.slotIndex = slotIndex;
			this.periodIndex = periodIndex;
		}

		public void Execute ()
		{
			// The packet code is a numeric literal, not a named constant from
			// Logic.NProtocol.NCode.Game.Item.
			Writer writer = new Writer (268634137u);

			// The byte slot index is written first, followed by the ushort period index.
			writer.Write (slotIndex);
			writer.Write (periodIndex);

			Static.Entity.Channel.Post (writer);
		}
		
		public static void Send (byte slotIndex, ushort periodIndex)
		{
			CQ_ExtendPeriodFromPetDeck cmd = new CQ_ExtendPeriodFromPetDeck (slotIndex, periodIndex);
			cmd.Execute ();
		}
	}
}
