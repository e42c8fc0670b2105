namespace NGameObject.NObject.NField.NControl
{
	using NGameObject.NControl;
	
	public class EliteDungeonStart : AObjectControl
	{
		/// <summary>
		/// Null until whoever opens the popup sets it.
		/// </summary>
		public string nation = null;

		public NGameObject.NControl.EliteDungeonStart Control { get { return GetControl() as NGameObject.NControl.EliteDungeonStart; } }
	}
}
