namespace Logic
{
	public static partial class Static
	{
		/// <summary>
		/// The developer console: what it is shown goes to the log.
		/// </summary>
		public static class Console
		{
			public static void Show(string message)
			{
				Swift.Infra.Trace.WriteLine(message);
			}
		}

		public static class Enum
		{
			/// <summary>
			/// The Type codes of the action stocks (Logic.NFeature.NProperty.NAction) that the
			/// camera follows closely: the skill moves of the base layer and the up and down jumps.
			/// </summary>
			public static class Action
			{
				public enum EBase : byte
				{
					BackStep = 4,	// SkillDistance
					Rolling = 4,	// SkillDistance
					ComboStep = 7,	// SkillDirection
				}

				public enum EJump : byte
				{
					DoubleUp = 2,	// Rise
					DoubleDown = 3,	// Fall
				}
			}
		}
	}
}
