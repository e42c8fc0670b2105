
/*
 * Sends the Join.CN_View packet holding one 16-bit index taken from an EView value; Send casts the
 * enum to int and then to ushort, which keeps only the low 16 bits.
 */
namespace Logic.NPerform.NGame.NJoin
{
	public class CN_View
	{
		private ushort index;

		public CN_View(ushort index)
		{
			this.index = index;
		}

		public string Description
		{
			get
			{
				return string.Format("NJoin.CN_View", new object[0]);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Join.CN_View);
			writer.Write(this.index);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(Logic.NProtocol.NCode.Game.Join.EView index)
		{
			CN_View self = new CN_View((ushort)((int)index));
			self.Execute();
		}
	}
}
