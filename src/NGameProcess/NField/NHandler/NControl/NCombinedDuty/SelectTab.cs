namespace NGameProcess.NField.NHandler.NControl.NCombinedDuty
{
	/// <summary>
	/// Major tab button of the combined duty popup; the tab's index is fixed when it is built.
	/// </summary>
	public class SelectTab : NBase.NObject.IHandler
	{
		int index;

		public SelectTab(int index)
		{
			this.index = index;
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.CombinedDuty.ChangeTab(index);
		}
	}
}
