namespace NGameProcess.NField.NHandler.NAgent.NUser
{
	/// <summary>
	/// Holds one shared instance of each user state.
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
			this.Live = new Live();
			this.Tomb = new Tomb();
		}

		public Live Live
		{
			get;
			private set;
		}
		public Tomb Tomb
		{
			get;
			private set;
		}
	}
}
