namespace NGameProcess.NField.NHandler.NAgent.NNpc
{
	/// <summary>
	/// Holds one shared instance of each NPC state; the states keep no per-agent fields.
	/// </summary>
	public class Static
	{
		static Static instance = new Static();
		public static Static Instance
		{
			get { return instance; }
		}

		Static()
		{
			this.Regen = new Regen();
			this.Idle = new Idle();
		}

		public Regen Regen
		{
			get;
			private set;
		}
		public Idle Idle
		{
			get;
			private set;
		}
	}
}
