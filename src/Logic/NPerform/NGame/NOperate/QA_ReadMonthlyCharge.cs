/*
 * Builds and posts one packet under the Operate QA_ReadMonthlyCharge code, carrying a package
 * sort. Send constructs the command and runs Execute at once, so nothing is queued or kept.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
	public class QA_ReadMonthlyCharge : ICommand
	{
		private readonly Logic.NTable.NDynamic.EventPackage.ESort packageSort;

		public string Description
		{
			get
			{
				return "NOperate.QA_ReadMonthlyCharge";
			}
		}

		public QA_ReadMonthlyCharge(Logic.NTable.NDynamic.EventPackage.ESort packageSort)
		{
			this.packageSort = packageSort;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_ReadMonthlyCharge);
			// The enum goes on the wire as a ushort, which is two bytes, whatever the enum's
			// underlying type is.
			writer.Write((ushort)packageSort);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(Logic.NTable.NDynamic.EventPackage.ESort packageSort)
		{
			QA_ReadMonthlyCharge command = new QA_ReadMonthlyCharge(packageSort);
			command.Execute();
		}
	}
}
