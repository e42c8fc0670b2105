namespace NGameObject.NObject.NField.NControl
{
	using NGameObject.NControl;
	
	public class EliteWaitRoom : AObjectControl
	{
		/// <summary>
		/// Starts false, so the player is not master unless this is set.
		/// </summary>
		public bool master = false;
		public uint waitSecond = 0;
		public ulong endTick = 0;

		public NGameObject.NControl.EliteWaitRoom Control { get { return GetControl() as NGameObject.NControl.EliteWaitRoom; } }
	}
}
