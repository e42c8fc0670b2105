namespace NGameObject.NObject.NField.NControl
{
	using NGameObject.NControl;
	
	public class EliteDungeonWin : AObjectControl
	{
		/// <summary>
		/// Null until whoever opens the popup sets it.
		/// </summary>
		public string nation = null;

		public NGameObject.NControl.EliteDungeonWin Control { get { return GetControl() as NGameObject.NControl.EliteDungeonWin; } }
	}
}
