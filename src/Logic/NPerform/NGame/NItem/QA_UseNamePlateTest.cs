/*
 * Takes the first item in the bag group keyed by the first quick-slot entry and issues
 * QA_UseNamePlate with its item number.
 */
using Logic.NFeature;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseNamePlateTest : ICommand
	{
		private ulong itemHandle;

		private ushort packageIndex;

		public QA_UseNamePlateTest()
		{
		}

		public string Description
		{
			get
			{
				return string.Format("Item.QA_UseNamePlate : {0} / {1} ", this.itemHandle, this.packageIndex);
			}
		}

		public void Execute()
		{
			// The loop breaks after one item, so at most one packet is posted, and none if that
			// group is empty.
			foreach (Logic.NFeature.Item item in Static.Entity.User.Bag.SortTree[Static.Entity.User.QuickSlot.ItemTree[0]])
			{
				ICommand command = new QA_UseNamePlate(item.Base.ItemNo);
				command.Execute();
				break;
			}
		}
	}
}
