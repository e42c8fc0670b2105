namespace NGameProcess.NField.NHandler.NControl.NCheerupPackagePopup
{
	/// <summary>
	/// Close button of the cheer-up package offer.
	/// </summary>
	public class Close : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.CheerupPackagePopup.Close();
		}
	}
}
